[assembly: System.Reflection.AssemblyFileVersion("26.0.0.23098")]
