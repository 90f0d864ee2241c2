namespace Bim
{
    /// <summary>
    /// One entry of the materials standard catalogue: the quota (定额) code and the description
    /// shown as the part's detail. Both are empty for an item the catalogue does not hold.
    /// </summary>
    public class MatInfo
    {
        public string code = "";
        public string detail = "";
    }
}
