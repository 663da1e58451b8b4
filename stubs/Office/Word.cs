// Stand-in for Microsoft.Office.Interop.Word, the primary interop assembly of Microsoft Word (a host program that
// can't run here). The types and members the callers use, declared as the interop assembly declares them
// ([ComImport] interfaces with optional `ref object` parameters, [CoClass] on Application) so the COM-style calls
// compile. The work is done by LibreOffice in WordLibreOffice.cs.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [ComImport, Guid("00020970-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        Documents Documents { get; }
        Template NormalTemplate { get; }
        bool Visible { get; set; }
        string Path { get; }
        string Version { get; }
        void Quit([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
    }

    [ComImport, Guid("0002096C-0000-0000-C000-000000000046")]
    public interface Documents
    {
        Document Open(ref object FileName, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly,
            [Optional] ref object AddToRecentFiles, [Optional] ref object PasswordDocument, [Optional] ref object PasswordTemplate,
            [Optional] ref object Revert, [Optional] ref object WritePasswordDocument, [Optional] ref object WritePasswordTemplate,
            [Optional] ref object Format, [Optional] ref object Encoding, [Optional] ref object Visible,
            [Optional] ref object OpenAndRepair, [Optional] ref object DocumentDirection, [Optional] ref object NoEncodingDialog,
            [Optional] ref object XMLTransform);
    }

    [ComImport, Guid("0002096B-0000-0000-C000-000000000046")]
    public interface Document
    {
        Range Content { get; }
        string FullName { get; }
        Paragraphs Paragraphs { get; }
        Sections Sections { get; }
        Comments Comments { get; }
        Microsoft.Office.Core.MsoEncoding SaveEncoding { get; set; }
        void Activate();
        void AcceptAllRevisions();
        void SaveAs([Optional] ref object FileName, [Optional] ref object FileFormat, [Optional] ref object LockComments,
            [Optional] ref object Password, [Optional] ref object AddToRecentFiles, [Optional] ref object WritePassword,
            [Optional] ref object ReadOnlyRecommended, [Optional] ref object EmbedTrueTypeFonts, [Optional] ref object SaveNativePictureFormat,
            [Optional] ref object SaveFormsData, [Optional] ref object SaveAsAOCELetter, [Optional] ref object Encoding,
            [Optional] ref object InsertLineBreaks, [Optional] ref object AllowSubstitutions, [Optional] ref object LineEnding,
            [Optional] ref object AddBiDiMarks);
        void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport, WdExportOptimizeFor OptimizeFor,
            WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps, bool KeepIRM,
            WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1,
            [Optional] ref object FixedFormatExtClassPtr);
        void Close([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
    }

    [ComImport, Guid("0002096A-0000-0000-C000-000000000046")]
    public interface Template { bool Saved { get; set; } }

    [ComImport, Guid("0002095E-0000-0000-C000-000000000046")]
    public interface Range { string Text { get; } }

    [ComImport, Guid("00020958-0000-0000-C000-000000000046")]
    public interface Paragraphs { int Count { get; } }

    [ComImport, Guid("0002095A-0000-0000-C000-000000000046")]
    public interface Sections { Section this[int Index] { get; } }

    [ComImport, Guid("00020959-0000-0000-C000-000000000046")]
    public interface Section { HeadersFooters Footers { get; } }

    [ComImport, Guid("0002098D-0000-0000-C000-000000000046")]
    public interface HeadersFooters { HeaderFooter this[WdHeaderFooterIndex Index] { get; } }

    [ComImport, Guid("0002098F-0000-0000-C000-000000000046")]
    public interface HeaderFooter { Range Range { get; } }

    [ComImport, Guid("00020940-0000-0000-C000-000000000046")]
    public interface Comments : IEnumerable { }

    [ComImport, Guid("00020939-0000-0000-C000-000000000046")]
    public interface Comment { void Delete(); }

    /// <summary>
    /// These enums hold only some of the interop values, at the same numbers. WdSaveOptions, for
    /// one, lacks wdSaveChanges (-1) and wdPromptToSaveChanges (-2), so code naming them won't
    /// compile here.
    /// </summary>
    public enum WdOpenFormat { wdOpenFormatAuto = 0, wdOpenFormatWebPages = 7 }
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatHTML = 8, wdFormatFilteredHTML = 10, wdFormatXMLDocument = 12, wdFormatDocumentDefault = 16, wdFormatPDF = 17 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0 }
    public enum WdExportFormat { wdExportFormatPDF = 17 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0, wdExportOptimizeForOnScreen = 1 }
    public enum WdExportRange { wdExportAllDocument = 0 }
    public enum WdExportItem { wdExportDocumentWithMarkup = 7 }
    public enum WdExportCreateBookmarks { wdExportCreateWordBookmarks = 2 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1 }
}
