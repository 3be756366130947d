/*
 * Holds one stored value, its check word, and its position in the owning list.
 */
namespace TalsaRa
{
    public class HUserSecurity<T>
    {
        public int nIndex;
        public T tCompare;
        public T tValue;
    }
}
