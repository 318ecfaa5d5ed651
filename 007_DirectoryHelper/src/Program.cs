using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;
using DirectoryHelper.Wizzard;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace DirectoryHelper
{
    static class Program
    {
        /// <summary>
        /// The program's own resources (the same resx as Properties.Resources).
        /// </summary>
        public static ResourceManager sResourceManager = Properties.Resources.ResourceManager;

        /// <summary>
        /// Logs in to the configuration server and runs the import wizard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            LibManager libManager = UserImportManager.CreateLibManager();
            if (libManager == null)
                return;

            UserImportManager importManager = CreateImportManager(libManager);

            // Sheets in the order of their offsets; the source page swaps in the page of the chosen source at 1.
            WizzardForm wizzard = new WizzardForm(importManager);
            wizzard.Add(new SourceSelectForm(wizzard, importManager));
            wizzard.Add(new DirectoryConnectionForm(wizzard, importManager));
            wizzard.Add(new OUSelectionForm(wizzard, importManager));
            wizzard.Add(new DirectoryOptionsForm(wizzard, importManager));
            wizzard.Add(new DefaultValuesForm(wizzard, importManager));
            wizzard.Add(new UserSelectForm(wizzard, importManager));
            wizzard.Add(new ImportForm(wizzard, importManager));

            Application.Run(wizzard);
        }

        /// <summary>
        /// The import manager with its directory and test-user templates and the defaults that no page sets.
        /// </summary>
        internal static UserImportManager CreateImportManager(LibManager libManager)
        {
            UserImportManager importManager = new UserImportManager(libManager);
            importManager.UserDirectoryImportTemplate = new UserDirectoryImportTemplate();
            importManager.UserGenerationTemplate = new UserGenerationTemplate();

            // No page sets these: new users join the everyone group and get the first location.
            List<int> groupIDs = new List<int>();
            foreach (ValueItem group in importManager.Groups.Values)
                if (importManager.isEveryoneGroup(group.KeyInt))
                    groupIDs.Add(group.KeyInt);
            importManager.UserDefaultValues.GroupIDs = groupIDs.ToArray();
            importManager.UserDefaultValues.DefaultLocationID = importManager.GetAllLocations()[0].LocationID;

            // The defaults page shows the mail settings before the e-mail dialog was ever opened.
            EMailConfig.LoadServerConfiguration(importManager);
            return importManager;
        }
    }
}
