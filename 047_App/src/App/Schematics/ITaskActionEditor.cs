namespace App.Schematics
{
    /// <summary>
    /// ValidateInput returns whether the current input is acceptable.
    /// </summary>
    public interface ITaskActionEditor
    {
        IXLAVO.Integriti.Scheduler.Actions.TaskAction DataSource { get; set; }
        bool ValidateInput();
    }
}
