using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Call proxies that read or write one element of a controller record's fixed array through the array's own indexer
// (IMatrixComplexArray); pinned by the ref array, the int slot and the element value (or the element type read).
namespace Holders
{
    internal static class ActionArrayWriter { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class AmberHarbor { internal static void Call<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class EntityTypeArrayWriter { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class Holder034 { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class Holder141 { internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ACTION_T Apply<TArray>(ref TArray items, int index) where TArray : struct, IMatrixComplexArray<global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ACTION_T> => items[index]; }
    internal static class InstanceHolder0234 { internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_PROG_T Call<TArray>(ref TArray items, int index) where TArray : struct, IMatrixComplexArray<global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_PROG_T> => items[index]; }
    internal static class InstanceHolder0392 { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class InstanceHolder0408 { internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.EXT_READER_PROG_T Apply<TArray>(ref TArray items, int index) where TArray : struct, IMatrixComplexArray<global::IXLAVO.Integriti.IntegritiPlatformDefinitions.EXT_READER_PROG_T> => items[index]; }
    internal static class InstanceHolder0982 { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class InstanceHolder1268 { internal static void InvokeStatic<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class InstanceHolder1269 { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class LiftProgramSlot { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class SelfHolder0832 { internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_PROG_T Call<TArray>(ref TArray items, int index) where TArray : struct, IMatrixComplexArray<global::IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_PROG_T> => items[index]; }
    internal static class Sentinel0233 { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class Sentinel113 { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class Sentinel1463 { internal static void Call<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class SharedSingletonHolder57 { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class SingletonHolder005 { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class SingletonHolder1162 { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class SingletonHolder124 { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class SingletonHolder793 { internal static void InvokeStatic<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
    internal static class StaticHolder0153 { internal static void Apply<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; internal static void Call<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem> => items[index] = value; }
}
