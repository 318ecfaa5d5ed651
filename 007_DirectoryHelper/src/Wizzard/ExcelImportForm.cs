/*
 * Lets the user pick an .xls workbook and one of its sheets, match each user property to a sheet
 * column, and load every data row of that sheet as a user into the import manager's template.
 * Choosing a file opens an OleDb connection, lists the sheets and keeps the connection once a
 * sheet list exists. Choosing a sheet reads its column names, rebuilds the grid and guesses a
 * column for each property from keywords in the column names. onNext turns the grid choices into
 * column ordinals, and ReadExcelFile reads the rows with them. The shared state is
 * m_ExcelConnection, which is closed between uses, and sheetColumnNames, whose order gives the
 * ordinals. The fixed grid row order is also shared, since the switch in onNext and the guessing
 * code both address rows by number.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using DirectoryHelper.ImportManager;


namespace DirectoryHelper.Wizzard
{
    public partial class ExcelImportForm : Form, IWizzardSheet
    {
        #region Public Methods

        /// <summary>
        /// Receives the wizard that hosts this sheet and the import manager that gets the users
        /// read from the sheet.
        /// </summary>
        public ExcelImportForm(IWizzard wizzard, UserImportManager ImportManager)
        {   
            InitializeComponent();
            this.userImportManager = ImportManager;
            this.wizzard = wizzard;
            // A null connection means no workbook with sheets is loaded. It keeps Next disabled
            // and makes the sheet handler return early.
            this.m_ExcelConnection = null;
            // Must run after InitializeComponent, because the grid and its "GridExcelColumn"
            // column are created there.
            initGridDataViewRows();
        }

        /// <summary>
        /// Wired to the form's Shown event in InitializeComponent.
        /// </summary>
        private void ExcelImportForm_Shown(object sender, EventArgs e)
        {
            // make sure no grid item is selected 
            excelDataGridView.ClearSelection();
        }

        #endregion // Public Methods


        #region Private Methods
        private void initGridDataViewRows()
        {
            // Key is the label shown in the grid, and Value tells whether the property is
            // optional. Only Username is required. The list order fixes the row index that
            // onNext's switch and the column guessing in
            // comboBoxSelectedSheet_SelectedIndexChanged rely on, so a new property must be added
            // at the same position in all three places.
            List<KeyValuePair<String, Boolean>> listRowIds = new List<KeyValuePair<String, Boolean>>();

            listRowIds.Add(new KeyValuePair<String, Boolean>("Username", false));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Password", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("E-Mail Address", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Public Number", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Internal Number", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Fax Number", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Internal Fax Number", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Forward to Fax Client", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Fax Forwarding", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Mobile Number", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("VelvodexPhone PIN", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("VelvodexPhone MAC Address", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("VelvodexPhone Auto Login", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("SIP UserID", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("SIP Username", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("SIP Password", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Comment", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("NT Account", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Default User", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Call Permission Profile", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Feature Profile", true));
            listRowIds.Add(new KeyValuePair<String, Boolean>("Calendar Access Mailbox", true));

            // This method runs again on every sheet change, so clearing here drops the old rows
            // together with the column items their combo cells collected.
            excelDataGridView.Rows.Clear();

            // add the row items into the table
            foreach (KeyValuePair<String, Boolean> entry in listRowIds.ToArray())
            {
                // Fills only the first, read-only "User Property" cell. The combo cell starts with
                // no items.
                excelDataGridView.Rows.Add(entry.Key);

                // set the value of the combo box to the 'do not import' column if the item is optional
                if (entry.Value == true)
                {
                    // The row just added is the last one, so Count-1 addresses it.
                    DataGridViewComboBoxCell cell = ((DataGridViewComboBoxCell)excelDataGridView.Rows[excelDataGridView.Rows.Count-1].Cells["GridExcelColumn"]);
                    // Optional rows get the marker item before any sheet column, so it is listed
                    // first and is their starting value. The Username row never gets it and cannot
                    // be set to skip.
                    int index = cell.Items.Add(doNotImportString);
                    cell.Value = cell.Items[index];
                }
            }
        }
        #endregion // Private Methods


        #region IWizzardSheet Members

        /// <summary>
        /// Runs each time the wizard shows this sheet. It sets the wizard buttons and replaces the
        /// import template with a new one.
        /// </summary>
        public void onShow()
        {
            // set wizzard 
            wizzard.SetMaxSize(true);
            // Both the header and the close button text are read from the program's resources.
            wizzard.SheetHeader = Program.sResourceManager.GetString("SheetHeader_ExcelImport");
            wizzard.closeEnabled = true;
            wizzard.closeResult = DialogResult.Cancel;
            wizzard.closeText = Program.sResourceManager.GetString("Cancel");
            wizzard.previousEnabled = true;
            wizzard.finishEnabled = false;

            // set next enabled according to source selection
            if (this.m_ExcelConnection == null)
            {
                // Next stays off until a workbook with at least one sheet has been loaded.
                wizzard.nextEnabled = false;
            }
            else
            {
                wizzard.nextEnabled = true;
            }

            // create import template
            userImportManager.UserExcelImportTemplate = new UserExcelImportTemplate(userImportManager);
        }

        /// <summary>
        /// Nothing to release when the sheet is hidden. The stored connection is kept closed
        /// between uses.
        /// </summary>
        public void onHide()
        {
        }

        public void onFinish()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Reports an offset of 1 to the wizard. Going back needs no check on this sheet.
        /// </summary>
        public void onPrevious(out int offset)
        {
            offset = 1;
        }

        /// <summary>
        /// Builds a map from property key to column ordinal out of the grid's combo values, sets
        /// the template flags for the mapped properties, and reads the sheet. It returns false,
        /// which keeps the wizard on this sheet, when the read fails or a username is empty.
        /// </summary>
        public bool onNext(out int offset)
        {
            // import specified sheet from given Excel file
            offset = 3;
            hasEmptyUsernames = false;
            // A Next that stopped part way left its users and flags in the template, so each read
            // starts from a fresh one.
            userImportManager.UserExcelImportTemplate = new UserExcelImportTemplate(userImportManager);

            // -1 means not mapped. ReadExcelFile reads a column only for an index of 0 or more, so
            // an unmapped property reaches AddUser as "".
            Dictionary<string, int> propertyMap = new Dictionary<string, int>(){
                    {"name", -1},
                    {"password", -1},
                    {"email", -1},
                    {"publicNumber", -1},
                    {"internalNumber", -1},
                    {"publicFaxNumber", -1},
                    {"internalFaxNumber", -1},
                    {"forwardToFaxClient", -1},
                    {"faxForwarding", -1},
                    {"mobileNumber", -1},
                    {"velvodexPhonePin", -1},
                    {"velvodexPhoneMac", -1},
                    {"velvodexPhoneAutoLogin", -1},
                    {"sipUserId", -1},
                    {"sipUserName", -1},
                    {"sipPassword", -1},
                    {"comment", -1},
                    {"ntAccount", -1},
                    {"defaultUser", -1},
                    {"callPermissionProfile", -1},
                    {"featureProfile", -1},
                    {"calendarAccessMailbox", -1}
            };

            // Rows are visited in grid order, so row.Index matches the list order set up in
            // initGridDataViewRows.
            foreach (DataGridViewRow row in this.excelDataGridView.Rows)
            {
                DataGridViewComboBoxCell cell = ((DataGridViewComboBoxCell)row.Cells["GridExcelColumn"]);
                // A row left at the marker item is skipped, and its map entry stays -1.
                if (!cell.Value.Equals(doNotImportString))
                {
                    string sheetPropertyName = (string)cell.Value;
                    // Cases 0 to 21 match the 22 rows added by initGridDataViewRows, by position.
                    switch (row.Index)
                    {
                        case 0:
                            // The position in sheetColumnNames is the field ordinal of the same
                            // sheet's "Select *" query in ReadExcelFile. For example, with columns
                            // Login, Mail and Phone and Username set to Mail, "name" becomes 1.
                            propertyMap["name"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 1:
                            propertyMap["password"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 2:
                            // The template flags are set only when the property is mapped. They
                            // rely on the fresh template from the start of onNext to start cleared.
                            userImportManager.UserExcelImportTemplate.EmailAddress = true;
                            propertyMap["email"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 3:
                            propertyMap["publicNumber"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            // Besides the template flag, this also sets importPublic on the
                            // manager's UserDefaultValues, an object that is not replaced at the
                            // start of onNext.
                            userImportManager.UserExcelImportTemplate.importPublicNumber = true;
                            userImportManager.UserDefaultValues.importPublic = true;
                            break;
                        case 4:
                            propertyMap["internalNumber"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            userImportManager.UserExcelImportTemplate.importInternalNumber = true;
                            break;
                        case 5:
                            propertyMap["publicFaxNumber"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            userImportManager.UserExcelImportTemplate.importFaxNumber = true;
                            break;
                        case 6:
                            propertyMap["internalFaxNumber"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            userImportManager.UserExcelImportTemplate.importInternalFaxNumber = true;
                            break;
                        case 7:
                            userImportManager.UserExcelImportTemplate.ForwardingToFaxClient = true;
                            propertyMap["forwardToFaxClient"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 8:
                            userImportManager.UserExcelImportTemplate.FaxForwarding = true;
                            propertyMap["faxForwarding"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 9:
                            // The mobile number only gets a column index. No template flag is set
                            // for it.
                            propertyMap["mobileNumber"] = sheetColumnNames.IndexOf(sheetPropertyName); ;
                            break;
                        case 10:
                            propertyMap["velvodexPhonePin"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 11:
                            propertyMap["velvodexPhoneMac"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 12:
                            propertyMap["velvodexPhoneAutoLogin"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 13:
                            propertyMap["sipUserId"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 14:
                            propertyMap["sipUserName"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 15:
                            propertyMap["sipPassword"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 16:
                            propertyMap["comment"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 17:
                            propertyMap["ntAccount"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 18:
                            // The last three mapped properties with flags (default user, call
                            // permission profile, feature profile) set their flag before the index
                            // is stored, the same as email and both fax forwarding rows.
                            userImportManager.UserExcelImportTemplate.DefaultUser = true;
                            propertyMap["defaultUser"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 19:
                            userImportManager.UserExcelImportTemplate.CallPermissionProfile = true;
                            propertyMap["callPermissionProfile"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 20:
                            userImportManager.UserExcelImportTemplate.FeatureProfile = true;
                            propertyMap["featureProfile"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                        case 21:
                            // The calendar mailbox, like the phone and SIP rows above, only gets a
                            // column index.
                            propertyMap["calendarAccessMailbox"] = sheetColumnNames.IndexOf(sheetPropertyName);
                            break;
                    }
                }
            }

            // The arguments are matched to ReadExcelFile's parameters by position, which is not
            // the map's order. For example, email is the ninth argument. The selected item is the
            // sheet name without its trailing "$".
            bool result = ReadExcelFile(comboBoxSelectedSheet.SelectedItem.ToString(),
                            propertyMap["name"],
                            propertyMap["password"],
                            propertyMap["publicNumber"],
                            propertyMap["internalNumber"],
                            propertyMap["publicFaxNumber"],
                            propertyMap["internalFaxNumber"],
                            propertyMap["faxForwarding"],
                            propertyMap["forwardToFaxClient"],
                            propertyMap["email"],
                            propertyMap["ntAccount"],
                            propertyMap["comment"],
                            propertyMap["velvodexPhonePin"],
                            propertyMap["velvodexPhoneMac"],
                            propertyMap["velvodexPhoneAutoLogin"],
                            propertyMap["sipUserId"],
                            propertyMap["sipUserName"],
                            propertyMap["sipPassword"],
                            propertyMap["mobileNumber"],
                            propertyMap["defaultUser"],
                            propertyMap["callPermissionProfile"],
                            propertyMap["featureProfile"],
                            propertyMap["calendarAccessMailbox"]);

            // ReadExcelFile only sets the flag and returns. The message for an empty username is
            // shown here, and it takes the place of ReadExcelFile's result.
            if(hasEmptyUsernames)
            {
                MessageBox.Show("The Username column contains empty values but usernames are required! Please set the missing usernames to continue.",
                    "User Import Error");
                return false;
            }
            return result;
        }

        public void onCancel()
        {
        }

        /// <summary>
        /// The wizard reaches the form it displays through this property.
        /// </summary>
        public System.Windows.Forms.Form Form
        {
            get { return this; }
        }

        #endregion

        #region UI handling

        /// <summary>
        /// Loads the picked workbook. It opens a new connection, lists its sheets in the combo box,
        /// and keeps the connection only when at least one sheet name came back. The column grid is
        /// then filled through the sheet handler.
        /// </summary>
        private void buttonSelectExcelFile_Click(object sender, EventArgs e)
        {
            // The file dialog is owned by this form. Its filter offers .xls files first.
            DialogResult dlgResult = openFileDialogExcelFile.ShowDialog(this);
            if (dlgResult == DialogResult.OK)
            {
                // connect to excel file
                textBoxExcelFile.Text = openFileDialogExcelFile.FileName;
                // The previous workbook is let go first, so Next stays disabled unless the new
                // one has sheets, and listing them does not query them in the old file.
                m_ExcelConnection = null;
                wizzard.nextEnabled = false;
                // getConnection only builds the connection. It is opened inside the try so that an
                // open failure is reported by the catch.
                OleDbConnection conn = getConnection(textBoxExcelFile.Text);

                try
                {
                    conn.Open();
                    // query the excel file
                    string[] sheetNames = GetExcelSheetNames(conn);
                    // Any exception raised from this block, GetExcelSheetNames' included, is
                    // reported by the catch below.
                    if (sheetNames.Length > 0)
                    {
                        // Sheets from the previously chosen workbook are removed before the new
                        // ones are added.
                        comboBoxSelectedSheet.Items.Clear();
                        foreach (string element in sheetNames)
                        {
                            // The provider reports sheets as "Sheet1$", in quotes when the name has
                            // a space ("'My Sheet$'"), and named ranges without the "$". Only sheets
                            // are listed, as "Sheet1". The queries append the "$" again.
                            string sheetName = element.Trim('\'');
                            // Entries without the trailing "$" are left out of the list.
                            if (sheetName.EndsWith("$"))
                                comboBoxSelectedSheet.Items.Add(sheetName.Substring(0, sheetName.Length - 1)); // remove trailing '$'
                        }
                        // The order matters here. Setting SelectedIndex raises
                        // SelectedIndexChanged while m_ExcelConnection is still null, so the
                        // handler returns early. The columns are loaded only by the call in
                        // finally, after the connection has been stored.
                        comboBoxSelectedSheet.Enabled = true;
                        comboBoxSelectedSheet.SelectedIndex = 0;
                        m_ExcelConnection = conn;
                        wizzard.nextEnabled = true;
                    }
                    else
                    {
                        // With no sheets, m_ExcelConnection stays null.
                        comboBoxSelectedSheet.Enabled = false;
                    }
                }
                catch (Exception ex)
                {
                    // The error text is the resource "Message" followed by the exception message,
                    // under the "ExcelFileReadError" title.
                    MessageBox.Show(this, Program.sResourceManager.GetString("Message") + ex.Message, Program.sResourceManager.GetString("ExcelFileReadError"));
                }
                finally
                {
                    // The connection is closed even when it was stored. Each later use opens and
                    // closes it again.
                    conn.Close();
                    // Runs after every pick, with null event args. When no connection was stored,
                    // because of an error or no sheets, the handler returns at once and the grid
                    // keeps its old rows.
                    this.comboBoxSelectedSheet_SelectedIndexChanged(this.comboBoxSelectedSheet, null);
                }
            }
        }

        /// <summary>
        /// load excel sheet column names, and try to map them to directory manager values
        /// </summary>
        private void comboBoxSelectedSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sheet list changes while a newly picked workbook is read, before it is stored.
            if (m_ExcelConnection == null)
            {
                // Also keeps the handler from querying a workbook that is no longer stored.
                return;
            }

            // clear existing rows and add the default idendifiers
            initGridDataViewRows();
            

            // Reads the column names of the selected sheet and adds them as choices to every row.
            // It then guesses a column for each property and preselects one for Username. Errors
            // are shown in a message box, and the connection is closed again in every case.
            try
            {
                m_ExcelConnection.Open();
                string selectedSheet = comboBoxSelectedSheet.SelectedItem.ToString();
                // Kept in a field because onNext turns the chosen names back into ordinals against
                // this same list.
                this.sheetColumnNames = GetExcelSheetColumns(m_ExcelConnection, selectedSheet);
                foreach (string columnName in this.sheetColumnNames)
                {
                    // Matching uses the lower-case name, so "EMail" and "email" are treated alike.
                    string lowerName = columnName.ToLower();
                    foreach (DataGridViewRow gridRow in this.excelDataGridView.Rows)
                    {
                        DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)gridRow.Cells["GridExcelColumn"];
                        // Each row gets every column name, after the marker item on optional rows,
                        // so all rows offer the same columns in sheet order.
                        cell.Items.Add(columnName);

                        // try to map the column name to a user property row
                        int mappedRow = -1;
                        // The first test that matches wins, so the order of the tests matters.
                        // "SIP Username" passes the first test's "sip" exclusion, misses the id
                        // test (13) and lands at 14. "SIP UserID" contains "id" and lands at 13.
                        // "Internal Fax Number" is turned away by tests 4 and 5 and reaches 6.
                        // "Comment" stops at 16 before the "nt" and "account" test. Names that
                        // match none leave mappedRow at -1.
                        if (lowerName.Contains("name") && !lowerName.Contains("sip"))
                            mappedRow = 0;
                        else if ((lowerName.Contains("password") || lowerName.Contains("passwort")) && !lowerName.Contains("sip"))
                            mappedRow = 1;
                        else if (lowerName.Contains("email"))
                            mappedRow = 2;
                        else if ((lowerName.Contains("public") || lowerName.Contains("phone")) && lowerName.Contains("number"))
                            mappedRow = 3;
                        else if (lowerName.Contains("internal") && lowerName.Contains("number") && !lowerName.Contains("fax"))
                            mappedRow = 4;
                        else if (!lowerName.Contains("internal") && lowerName.Contains("fax") && lowerName.Contains("number"))
                            mappedRow = 5;
                        else if (lowerName.Contains("internal") && lowerName.Contains("fax") && lowerName.Contains("number"))
                            mappedRow = 6;
                        else if (lowerName.Contains("fax") && lowerName.Contains("client"))
                            mappedRow = 7;
                        else if (lowerName.Contains("fax") && lowerName.Contains("forwarding"))
                            mappedRow = 8;
                        else if (lowerName.Contains("mobile") && lowerName.Contains("number"))
                            mappedRow = 9;
                        else if (lowerName.Contains("pin"))
                            mappedRow = 10;
                        else if (lowerName.Contains("mac"))
                            mappedRow = 11;
                        else if (lowerName.Contains("auto") && lowerName.Contains("login"))
                            mappedRow = 12;
                        else if (lowerName.Contains("sip") && lowerName.Contains("id"))
                            mappedRow = 13;
                        else if (lowerName.Contains("sip") && lowerName.Contains("name"))
                            mappedRow = 14;
                        else if (lowerName.Contains("sip") && (lowerName.Contains("password") || lowerName.Contains("passwort")))
                            mappedRow = 15;
                        else if (lowerName.Contains("comment"))
                            mappedRow = 16;
                        else if (lowerName.Contains("nt") && lowerName.Contains("account"))
                            mappedRow = 17;
                        else if (lowerName.Contains("default") && lowerName.Contains("user"))
                            mappedRow = 18;
                        else if (lowerName.Contains("call") && lowerName.Contains("permission") && lowerName.Contains("profile"))
                            mappedRow = 19;
                        else if (lowerName.Contains("feature") && lowerName.Contains("profile"))
                            mappedRow = 20;
                        else if (lowerName.Contains("calendar") && lowerName.Contains("access") && lowerName.Contains("mailbox"))
                            mappedRow = 21;

                        // The result does not depend on gridRow, so the same row is assigned once
                        // for each grid row, always with the same value.
                        if (mappedRow >= 0)
                        {
                            // Later sheet columns overwrite earlier ones. When two columns both
                            // match a row, the one further right stays selected.
                            this.excelDataGridView.Rows[mappedRow].Cells["GridExcelColumn"].Value = columnName;
                        }
                    }
                }

                // the username is required, so preselect the first column if nothing matched
                DataGridViewComboBoxCell usernameCell = (DataGridViewComboBoxCell)this.excelDataGridView.Rows[0].Cells["GridExcelColumn"];
                // The Username row has no marker item, so Items[0] is the first sheet column. A
                // sheet with no columns makes Items[0] throw, and the catch below reports it.
                if (string.IsNullOrEmpty((string)usernameCell.Value))
                {
                    usernameCell.Value = usernameCell.Items[0].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, Program.sResourceManager.GetString("Message") + ex.Message, Program.sResourceManager.GetString("ExcelFileReadError"));
            }
            finally
            {
                // Closes the stored connection after both success and error, so the next open in
                // this handler or in ReadExcelFile starts from a closed state.
                m_ExcelConnection.Close();
            }

            // remove the grid selction here
            excelDataGridView.ClearSelection();
        }
        #endregion // UI handling


        #region Private Methods

        /// <summary>
        /// access method to retrieve all defined excel sheet names - an error reaches the caller
        /// </summary>
        private string[] GetExcelSheetNames(OleDbConnection objConn)
        {
            // dt is declared outside the try so that the finally block can dispose it. An
            // exception from the schema query reaches the caller.
            DataTable dt = null;

            try
            {
                // Get the data types.
                dt = objConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                if (dt == null)
                {
                    return null;
                }

                // One slot for each schema row, filled in row order.
                String[] excelSheets = new String[dt.Rows.Count];
                int i = 0;
                foreach (DataRow row in dt.Rows)
                {
                    // Only the TABLE_NAME value is kept. The caller parses the quoting and the
                    // "$".
                    excelSheets[i] = row["TABLE_NAME"].ToString();
                    i++;
                }
                return excelSheets;
            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the sheet's field names in ordinal order. The connection must already be open,
        /// and errors reach the caller.
        /// </summary>
        private List<string> GetExcelSheetColumns(OleDbConnection objConn, string SheetName)
        {
            List<string> columnNames = new List<string>();
            // "$" addresses the whole worksheet, and "]" is doubled to stay inside the brackets.
            // For example, sheet "A]B" becomes [A]]B$]. With HDR=Yes the field names are the
            // header cells. The reader knows them without a row, so a sheet with a header but no
            // data row gives them too.
            string strQuery = string.Format("Select Top 1 * From [{0}$]", SheetName.Replace("]", "]]"));
            OleDbCommand command = new OleDbCommand(strQuery, objConn);
            // Only the reader's field metadata is used, and no row is read.
            OleDbDataReader dr = command.ExecuteReader();

            int count = dr.FieldCount;
            for (int i = 0; i < count; i++)
            {
                // With HDR=Yes, GetName returns the header cell text.
                string column = dr.GetName(i);
                columnNames.Add(column);
            }
            return columnNames;
        }

        /// <summary>
        /// generates executable database connection from file
        /// </summary>
        private OleDbConnection getConnection(string filename)
        {
            // Builds a Jet 4.0 connection string for the given file. The file is not opened here.
            StringBuilder strBld = new StringBuilder();
            // The path is enclosed in double quotes, so a path that contains spaces or semicolons
            // stays a single value.
            strBld.Append(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=""" + filename + @"""");
            strBld.Append(@";Extended Properties=");
            // Character 34 is a double quote. It wraps the Extended Properties value, whose own
            // semicolons would otherwise split the connection string.
            strBld.Append(Convert.ToChar(34));
            // "Excel 8.0" is the .xls format offered by the file dialog. HDR=Yes makes the first
            // row the field names, so it is not read as data.
            strBld.Append(@"Excel 8.0;HDR=Yes;IMEX=2");
            strBld.Append(Convert.ToChar(34));
            
            return new OleDbConnection(strBld.ToString());

        }

        /// <summary>
        /// Read User list from excel file
        /// </summary>
        private bool ReadExcelFile(
            string SheetName,
            int NameColIdx,
            int PasswordColIdx,
            int NumberColIdx,
            int InternalNumberColIdx,
            int FaxNumberColIdx,
            int InternalFaxNumberColIdx,
            int FaxForwardingColIdx,
            int ForwardFaxClientColIdx,
            int EMailColdIdx,
            int NTAccountColIdx,
            int CommentColIdx,
            int VelvodexPhonePINColIdx,
            int VelvodexPhoneMacColIdx,
            int VelvodexPhoneAutoLoginColIdx,
            int SipUserIdColIdx,
            int SipUserNameColIdx,
            int SipPasswordColIdx,
            int MobileNumberColIdx,
            int DefaultUserColIdx,
            int CallPermissionProfileColIdx,
            int FeatureProfileColIdx,
            int CalendarAccessMailboxColIdx )
        {
            // Without a stored connection no workbook was loaded. It returns false without showing
            // a message.
            if (this.m_ExcelConnection == null)
            {
                return false;
            }

            // The outer try reports failures to open, query or add users with a message box and
            // returns false. The inner finally closes the connection on every path, including the
            // early return.
            try
            {
                m_ExcelConnection.Open();
                try
                {
                    // The same bracket and "$" form as in GetExcelSheetColumns, so the field
                    // ordinals here match the indexes onNext found in sheetColumnNames.
                    string strQuery = string.Format("Select * From [{0}$]", SheetName.Replace("]", "]]"));
                    OleDbCommand command = new OleDbCommand(strQuery, m_ExcelConnection);
                    OleDbDataReader dr = command.ExecuteReader();

                    // Each Read moves to the next data row. The header row is not included because
                    // HDR=Yes.
                    while (dr.Read())
                    {
                        // The name column is read without the >= 0 check used for the other
                        // columns.
                        string name = dr.GetValue(NameColIdx).ToString();
                        // A blank cell is read as DBNull, whose ToString() is "", so it counts as
                        // empty. Reading stops at the first such row. Users from earlier rows stay
                        // in the template until the next onNext replaces it.
                        if (string.IsNullOrEmpty(name) && !hasEmptyUsernames)
                        {
                            hasEmptyUsernames = true;
                            return false;
                        }
                        // Every optional value defaults to "" and is read only when its index is 0
                        // or more. Each value goes through ToString, so numbers and dates reach
                        // AddUser as text.
                        string pass = "";
                        if (PasswordColIdx >= 0)
                            pass = dr.GetValue(PasswordColIdx).ToString();
                        string number = "";
                        if (NumberColIdx >= 0)
                            number = dr.GetValue(NumberColIdx).ToString();
                        string internalNumber = "";
                        if (InternalNumberColIdx >= 0)
                            internalNumber = dr.GetValue(InternalNumberColIdx).ToString();
                        string eMail = "";
                        if (EMailColdIdx >= 0)
                            eMail = dr.GetValue(EMailColdIdx).ToString();
                        string comment = "";
                        if (CommentColIdx >= 0)
                            comment = dr.GetValue(CommentColIdx).ToString();
                        string ntAccount = "";
                        if (NTAccountColIdx >= 0)
                            ntAccount = dr.GetValue(NTAccountColIdx).ToString();
                        string faxNumber = "";
                        if (FaxNumberColIdx >= 0)
                            faxNumber = dr.GetValue(FaxNumberColIdx).ToString();
                        string internalFaxNumber = "";
                        if (InternalFaxNumberColIdx >= 0)
                            internalFaxNumber = dr.GetValue(InternalFaxNumberColIdx).ToString();
                        string faxForwarding = "";
                        if (FaxForwardingColIdx >= 0)
                            faxForwarding = dr.GetValue(FaxForwardingColIdx).ToString();
                        string forwardFaxClient = "";
                        if (ForwardFaxClientColIdx >= 0)
                            forwardFaxClient = dr.GetValue(ForwardFaxClientColIdx).ToString();
                        string velvodexPhonePIN = "";
                        if (VelvodexPhonePINColIdx >= 0)
                            velvodexPhonePIN = dr.GetValue(VelvodexPhonePINColIdx).ToString();
                        string velvodexPhoneMac = "";
                        if (VelvodexPhoneMacColIdx >= 0)
                            velvodexPhoneMac = dr.GetValue(VelvodexPhoneMacColIdx).ToString();
                        string velvodexPhoneAutoLogin = "";
                        if (VelvodexPhoneAutoLoginColIdx >= 0)
                            velvodexPhoneAutoLogin = dr.GetValue(VelvodexPhoneAutoLoginColIdx).ToString();
                        string sipUserId = "";
                        if (SipUserIdColIdx >= 0)
                            sipUserId = dr.GetValue(SipUserIdColIdx).ToString();
                        string sipUserName = "";
                        if (SipUserNameColIdx >= 0)
                            sipUserName = dr.GetValue(SipUserNameColIdx).ToString();
                        string sipPassword = "";
                        if (SipPasswordColIdx >= 0)
                            sipPassword = dr.GetValue(SipPasswordColIdx).ToString();
                        string mobileNumber = "";
                        if (MobileNumberColIdx >= 0)
                            mobileNumber = dr.GetValue(MobileNumberColIdx).ToString();
                        string defaultUser = "";
                        if (DefaultUserColIdx >= 0)
                            defaultUser = dr.GetValue(DefaultUserColIdx).ToString();
                        string callPermissionProfile = "";
                        if (CallPermissionProfileColIdx >= 0)
                            callPermissionProfile = dr.GetValue(CallPermissionProfileColIdx).ToString();
                        string featureProfile = "";
                        if (FeatureProfileColIdx >= 0)
                            featureProfile = dr.GetValue(FeatureProfileColIdx).ToString();
                        string calendarAccessMailbox = "";
                        if (CalendarAccessMailboxColIdx >= 0)
                            calendarAccessMailbox = dr.GetValue(CalendarAccessMailboxColIdx).ToString();

                        // One AddUser call for each sheet row, in sheet order, with the values in
                        // the order of AddUser's parameters.
                        userImportManager.UserExcelImportTemplate.AddUser(
                            name,
                            pass,
                            number,
                            internalNumber,
                            faxNumber,
                            internalFaxNumber,
                            faxForwarding,
                            forwardFaxClient,
                            eMail,
                            ntAccount,
                            comment,
                            velvodexPhonePIN,
                            velvodexPhoneMac,
                            velvodexPhoneAutoLogin,
                            sipUserId,
                            sipUserName,
                            sipPassword,
                            mobileNumber,
                            defaultUser,
                            callPermissionProfile,
                            featureProfile,
                            calendarAccessMailbox
                            );
                    }
                }
                finally
                {
                    m_ExcelConnection.Close();
                }
                // Reached only when every row was read without an empty name or an exception.
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the other two handlers, the message has no "Message" resource prefix,
                // only the exception text.
                MessageBox.Show(this, ex.Message, Program.sResourceManager.GetString("ExcelFileReadError"));
                return false;
            }
        }
        #endregion // Private Methods


        #region Protected Members
        /// <summary>
        /// The wizard whose buttons, header and close behaviour this sheet controls.
        /// </summary>
        protected IWizzard wizzard;
        /// <summary>
        /// Receives a new import template from onShow and from onNext, and gets the users through
        /// AddUser.
        /// </summary>
        protected UserImportManager userImportManager;
        /// <summary>
        /// Null until a chosen workbook lists at least one sheet. It stays closed between uses and
        /// is opened only inside the read methods.
        /// </summary>
        protected OleDbConnection m_ExcelConnection;
        #endregion // Protected Members


        /// <summary>
        /// The first combo item of each optional row. onNext compares the cell value with it to
        /// leave a property unmapped.
        /// </summary>
        protected static readonly string doNotImportString = "<do not import>";
        /// <summary>
        /// Column names of the selected sheet in ordinal order. It is set on each sheet change and
        /// read by onNext.
        /// </summary>
        private List<string> sheetColumnNames;
        /// <summary>
        /// Set by ReadExcelFile when a row has an empty username. Reset at the start of each
        /// onNext.
        /// </summary>
        private bool hasEmptyUsernames;
    }
}
