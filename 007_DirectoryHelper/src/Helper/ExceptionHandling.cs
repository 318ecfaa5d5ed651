// The namespace UserImportManager imports; none of its types is used by the code here.
namespace DirectoryHelper.Helper.ExceptionHandling
{
}
