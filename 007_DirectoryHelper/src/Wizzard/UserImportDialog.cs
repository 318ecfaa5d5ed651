/*
 * Defines the contract between a wizard host and its pages. IWizzard is the host: it exposes
 * button state and captions, header text, the cursor, sheet slots and navigation. IWizzardSheet is
 * a page: it supplies the Form the host embeds and receives show, hide, navigation, finish and
 * cancel callbacks. On Next, WizzardForm asks the current sheet's onNext whether it may move and
 * by how many sheets.
 */
#region Using

using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing;
using System.Resources;
using DirectoryHelper.ImportManager;
#endregion
namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// Defines a wizard.
    /// </summary>
    public interface IWizzard
	{
		bool previousEnabled{get;set;}
		bool nextEnabled{get;set;}
		bool finishEnabled{get;set;}
		bool closeEnabled{get;set;}
		string closeText{set;}
		string nextText{get;set;}
		DialogResult closeResult{set;}
		Cursor SetCursor(Cursor cursor);
		void Previous();
		void Next();
        void ShowSheet(IWizzardSheet sheet);
		void Add(IWizzardSheet sheet);
        string Header{set;}
        string SheetHeader { set; }
        void SetSheet(int idx, IWizzardSheet sheet);
        IWizzardSheet GetSheet(int idx);
        void SetMaxSize(bool ShowNormalState);
        System.Drawing.Size GetSize();
        System.Drawing.Icon WizardIcon { get; }
    }

    /// <summary>
    /// Defines a page of a wizard.
    /// </summary>
    public interface IWizzardSheet
    {
        void onShow();
        void onHide();
        void onFinish();
        void onPrevious(out int offset);
        /// <summary>
        /// Returning false keeps the current sheet on screen; when true, offset is added to the
        /// host's sheet index.
        /// </summary>
        bool onNext(out int offset);
        void onCancel();
        Form Form { get; }
    }
}
