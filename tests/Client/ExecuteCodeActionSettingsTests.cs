using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Scheduler.Actions;
using Xunit;

namespace Security.Tests
{
    public class ExecuteCodeActionSettingsTests
    {
        private static ExecuteCodeAction ActionWithSettingsType()
        {
            var action = new ExecuteCodeAction { Usings = "using System;\r\nusing IXLAVO.Integriti.DbObjects;" };
            action.Code = "public class " + action.ClassName + " { public static Type GetCustomSettingsType() { return typeof(SettingsBase); } }";
            return action;
        }

        [Fact]
        public void TaskSettingsSavedByTheEditorAreReadBackAsTheScriptsSettingsType()
        {
            var action = ActionWithSettingsType();

            string xml = CodeProviderHelper.SerializeOptions(action, new SettingsBase { Log = true }, "GetCustomSettingsType");
            var read = Assert.IsType<SettingsBase>(CodeProviderHelper.GetCustomSettings(action, xml, "GetCustomSettingsType"));

            Assert.True(read.Log);
            // A task without stored settings starts from the type's defaults.
            Assert.False(Assert.IsType<SettingsBase>(CodeProviderHelper.GetCustomSettings(action, "", "GetCustomSettingsType")).Log);
        }

        [Fact]
        public void AScriptWithoutASettingsTypeGivesNoSettings()
        {
            Assert.Null(CodeProviderHelper.GetCustomSettings(ActionWithSettingsType(), "", "GetPerInstanceCustomSettingsType"));
        }
    }
}
