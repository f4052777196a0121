/*
 * Editor view contract with two events, editable text, write-only result and status text, and
 * calls to mark or unmark substrings.
 */
namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard.Views
{
    internal interface IConnectionStringEditorView
    {
        event UpdateVoidHandler InitializeEditor;
        event UpdateVoidHandler UpdateEditText;

        void EditorMarkString(string subString);

        void EditorUnMarkStrings();

        string EditableText { get; set; }
        string ResultText { set; }
        string StatusText { set; }
    }
}
