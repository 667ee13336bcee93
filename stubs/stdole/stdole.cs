// Stand-in for the OLE automation type library stdole: the interfaces that Security's COM interfaces name
// (IUnknown, IPicture). No member of them is called.
namespace stdole
{
    public interface IUnknown
    {
    }

    public interface IPicture
    {
    }
}
