using IXLAVO.CompilerServices;
using Xunit;

namespace Security.Tests
{
    public class CustomCodeTests
    {
        private const string Snippet = "namespace Custom { public static class Code { public static int Twice(int x) { return x * 2; } } }";

        [Fact]
        public void CustomCodeSnippetCompilesAndRuns()
        {
            var result = CustomCodeManager.GetEntryPoint(new CallPointRequest("test", Snippet, "") { ClassName = "Custom.Code", MethodName = "Twice" });

            Assert.Equal(CustomCodeManager.GetEntryPointResult.Results.OK, result.Result);
            Assert.Equal(42, result.Method.Invoke(null, new object[] { 21 }));
        }

        [Fact]
        public void UnknownClassAndBrokenCodeAreReported()
        {
            var noClass = CustomCodeManager.GetEntryPoint(new CallPointRequest("test", Snippet, "") { ClassName = "Custom.Other", MethodName = "Twice" });
            Assert.Equal(CustomCodeManager.GetEntryPointResult.Results.ClassNotFound, noClass.Result);

            Assert.False(CustomCodeManager.TestCompile("class Broken { void M() { int x = ; } }", out string errors));
            Assert.Contains("Build Failed", errors);
        }
    }
}
