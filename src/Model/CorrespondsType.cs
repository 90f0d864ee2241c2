/*
 * Seven categories, coor through standardcomponent, numbered 0 to 6.
 */
namespace Bim.Model
{
    public enum CorrespondsType
    {
        coor = 0,
        structure = 1,
        hydraulics = 2,
        dimension = 3,
        other = 4,
        component = 5,
        standardcomponent = 6,
    }
}
