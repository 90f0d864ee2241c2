/*
 * Plain holder for three strings whose names match the MaxLimit, MinLimit and NumberGuanGu keys
 * ComponentUIPanel reads; the values are stored as given, without conversion.
 */
namespace Bim
{
    public class GuanJingDuan
    {
        private string maxLimit;

        public string MaxLimit
        {
            get { return maxLimit; }
            set { maxLimit = value; }
        }
        private string minLimit;

        public string MinLimit
        {
            get { return minLimit; }
            set { minLimit = value; }
        }
        private string numberGuanGu;

        public string NumberGuanGu
        {
            get { return numberGuanGu; }
            set { numberGuanGu = value; }
        }
    }
}
