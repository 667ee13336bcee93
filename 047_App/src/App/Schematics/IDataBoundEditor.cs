/*
 * An editor that exposes its bound data source and a highlighter.
 */
namespace App.Schematics
{
    public interface IDataBoundEditor
    {
        object DataSource { get; set; }

        IControlHighlighter HighLighting { get; set; }
    }
}
