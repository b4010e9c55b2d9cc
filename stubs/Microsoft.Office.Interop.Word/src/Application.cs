// Plain stand-in for Word (Microsoft.Office.Interop.Word), the host program, which is not rebuilt:
// written for this project from what the program calls; not the vendor's code. No Word runs:
// "opening" a document reads its text, and "saving it as HTML" writes a plain HTML page of it.
namespace Microsoft.Office.Interop.Word
{
    public interface Application
    {
        Documents Documents { get; }

        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class ApplicationClass : Application
    {
        public Documents Documents { get; } = new Documents();

        /// <summary>Nothing runs, so there is nothing to close.</summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }
}
