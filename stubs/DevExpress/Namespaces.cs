// Stand-in for two DevExpress namespaces that Galvelin.Submission names in a using directive but takes nothing from
// (MainView: DevExpress.XtraEditors.Styles; DohPersonalProfileService: DevExpress.DataProcessing).
// A namespace exists for the compiler only with a public type in it, so each holds one empty type.
namespace DevExpress.XtraEditors.Styles
{
    public static class StylesNamespace
    {
    }
}

namespace DevExpress.DataProcessing
{
    public static class DataProcessingNamespace
    {
    }
}
