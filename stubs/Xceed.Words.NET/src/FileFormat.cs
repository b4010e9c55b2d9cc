// Stand-in for Xceed DocX (Xceed.Words.NET.FileFormat): written for this project; not the
// vendor's code. The program only names the type in a using alias (MainWindowF.4.xaml.cs) and
// uses none of its values.
namespace Xceed.Words.NET
{
    public enum FileFormat
    {
    }
}
