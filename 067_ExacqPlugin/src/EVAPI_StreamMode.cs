/*
 * Int-backed stream modes numbered implicitly: None 0, Cq 1, Cbr 2, Minmax 3, Cvbr 4.
 */
namespace ExacqPlugin
{
    public enum EVAPI_StreamMode : int
    {
        None, Cq, Cbr, Minmax, Cvbr
    }
}
