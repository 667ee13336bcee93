/*
 * Creates one run-only dynamic assembly, and a module with the same name, for derived providers to
 * emit types into. The constructor sets both builders once, and subclasses share them.
 */
using System.Reflection.Emit;
using System.Reflection;

using IXLAVO.RPC.Serialization;

namespace IXLAVO.RPC.DynamicProxy
{
  public abstract class AbstractDynamicTypeProvider
  {
    protected AssemblyBuilder m_assemblyBuilder;
    protected ModuleBuilder m_moduleBuilder;

    public AbstractDynamicTypeProvider(string strAssemblyName)
    {
      m_assemblyBuilder = AssemblyBuilder.DefineDynamicAssembly(
        new AssemblyName(strAssemblyName),
        AssemblyBuilderAccess.Run
      );
      m_moduleBuilder = m_assemblyBuilder.DefineDynamicModule(strAssemblyName);
    }
  }
}
