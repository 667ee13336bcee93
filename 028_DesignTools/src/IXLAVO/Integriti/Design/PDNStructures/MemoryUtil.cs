namespace IXLAVO.Integriti.Design.PDNStructures
{
    public static class MemoryUtil
    {
        public static unsafe void Copy(void* dst, void* src, ulong length)
        {
            System.Buffer.MemoryCopy(src, dst, length, length);
        }
    }
}
