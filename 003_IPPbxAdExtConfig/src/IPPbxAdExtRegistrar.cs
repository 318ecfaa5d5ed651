namespace IPPbxAdExtConfig
{
    using System;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    /// <summary>
    /// AD Extension registrar
    /// </summary>
    public class IPPbxAdExtRegistrar
    {
        /// <summary>
        /// AD extension clsid
        /// </summary>
        private static Guid CLSID_UserWizExt = new Guid("{f8e555a5-4c00-11d3-80bc-00105a653379}");

        /// <summary>
        /// AD extension clsid
        /// </summary>
        private static Guid CLSID_UserPropExt = new Guid("{f8e555a6-4c00-11d3-80bc-00105a653379}");

        /// <summary>
        /// AD extension clsid
        /// </summary>
        private static Guid CLSID_NotifyExt = new Guid("{f8e555a7-4c00-11d3-80bc-00105a653379}");

        /// <summary>
        /// AD extension clsid
        /// </summary>
        private static Guid CLSID_ContextMenuExt = new Guid("{f8e555a8-4c00-11d3-80bc-00105a653379}");

        /// <summary>
        /// The tee for logging
        /// </summary>
        private static TraceSource ts = new TraceSource("AdExtReg");

        /// <summary>
        /// Enumeration over the process actions
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034", Justification = "Rule says that enums are excluded, but still warns.")]
        public enum ProcessAction
        {
            /// <summary>
            /// The check
            /// </summary>
            Check = 0,

            /// <summary>
            /// The remove
            /// </summary>
            Remove = 1,

            /// <summary>
            /// The add
            /// </summary>
            Add = 2
        }

        /// <summary>
        /// Installs the extension to Active Directory
        /// </summary>
        /// <returns>true if installed, false otherwise</returns>
        public bool Register()
        {
            return this.Process(ProcessAction.Add);
        }

        /// <summary>
        /// Check if the extension is registered
        /// </summary>
        /// <returns>true if registered, false otherwise</returns>
        public bool Check()
        {
            return this.Process(ProcessAction.Check);
        }

        /// <summary>
        /// Uninstalls the extension from the Active Directory
        /// </summary>
        /// <returns>true if removed, false otherwise</returns>
        public bool Remove()
        {
            return this.Process(ProcessAction.Remove);
        }

        /// <summary>
        /// Registers, unregisters or check if registered/unregistered the script extension in Active Directory
        /// </summary>
        /// <param name="action">the action to perform</param>
        /// <returns>true on success, false on any error</returns>
        public bool Process(ProcessAction action)
        {
            bool ok = this.ProcessDisplaySpecifiers(action);

            // Remove reports success whatever the outcome, because its per-object results are
            // ignored above and the returned flag means nothing for it.
            switch (action)
            {
                case ProcessAction.Check:
                    ts.TraceEvent(TraceEventType.Information, 0, "IpPbxAdExt display specifiers " + (ok ? string.Empty : "not") + " registered");
                    return ok;
                case ProcessAction.Remove:
                    ts.TraceEvent(TraceEventType.Information, 0, "IpPbxAdExt display specifiers removed");
                    return true;
                case ProcessAction.Add:
                    ts.TraceEvent(TraceEventType.Information, 0, "IpPbxAdExt display specifiers " + (ok ? string.Empty : "not") + " registered");
                    return ok;
            }

            // No defined ProcessAction reaches this line. Only a value cast from an integer
            // outside the enum does.
            return false;
        }

        /// <summary>
        /// Gets the child of a DirectoryEntry, possible null
        /// </summary>
        /// <param name="d">The parent DirectoryEntry</param>
        /// <param name="cn">child name</param>
        /// <returns>DirectoryEntry or null</returns>
        private static DirectoryEntry GetChild(DirectoryEntry d, string cn)
        {
            try
            {
                // Find throws DirectoryServicesCOMException when the child does not exist. That
                // case returns null, which the caller counts as a failed object.
                return d.Children.Find(cn);
            }
            catch (DirectoryServicesCOMException dx)
            {
                Console.WriteLine(dx.ToString());
            }

            return null;
        }

        /// <summary>
        /// Check if the specifier contains a particular guid
        /// </summary>
        /// <param name="s">the specifier, handler name plus quid in {}</param>
        /// <param name="g">the guid</param>
        /// <returns>true if match, false otherwise</returns>
        private static bool ContainsGuid(string s, Guid g)
        {
            // Expects "index,{guid}", for example "3,{f8e555a8-4c00-11d3-80bc-00105a653379}".
            // Commas and spaces both count as separators, so "3, {...}" works too. A value without
            // a second token, or whose second token is not a GUID, never matches.
            string[] parts = s.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length > 1)
            {
                Guid g2;
                if (!Guid.TryParse(parts[1], out g2))
                {
                    return false;
                }

                return g2 == g;
            }

            return false;
        }

        /// <summary>
        /// Registers, unregisters or check if registered/unregistered the script extension in Active Directory
        /// </summary>
        /// <param name="action">the action to perform</param>
        /// <returns>true on success, false on any error</returns>
        private bool ProcessDisplaySpecifiers(ProcessAction action)
        {
            try
            {
                string configurationNamingContext;

                // rootDSE gives the configuration naming context of the current domain, so the
                // DisplaySpecifiers path is built without a hard-coded domain name.
                using (DirectoryEntry root = new DirectoryEntry("LDAP://rootDSE"))
                {
                    configurationNamingContext = (string)root.Properties["configurationNamingContext"].Value;
                }

                string configurationObjPath = "LDAP://cn=DisplaySpecifiers," + configurationNamingContext;
                using (DirectoryEntry displaySpecifiersObj = new DirectoryEntry(configurationObjPath))
                {
                    // Each child is one language container of DisplaySpecifiers. All six
                    // attributes are processed in every one of them.
                    foreach (DirectoryEntry d in displaySpecifiersObj.Children)
                    {
                        bool ok = this.WorkOnObject(d, "cn=user-display", "createWizardExt", CLSID_UserWizExt, action);
                        // Check and Add stop at the first object that fails. Remove ignores the
                        // result and keeps going, so it cleans every language container it can
                        // reach.
                        if ((action != ProcessAction.Remove) && !ok)
                        {
                            return false;
                        }

                        ok = this.WorkOnObject(d, "cn=user-display", "adminPropertyPages", CLSID_UserPropExt, action);
                        if ((action != ProcessAction.Remove) && !ok)
                        {
                            return false;
                        }

                        ok = this.WorkOnObject(d, "cn=DS-UI-Default-Settings", "dsUIAdminNotification", CLSID_NotifyExt, action);
                        if ((action != ProcessAction.Remove) && !ok)
                        {
                            return false;
                        }

                        ok = this.WorkOnObject(d, "cn=container-display", "adminContextMenu", CLSID_ContextMenuExt, action);
                        if ((action != ProcessAction.Remove) && !ok)
                        {
                            return false;
                        }

                        ok = this.WorkOnObject(d, "cn=organizationalUnit-Display", "adminContextMenu", CLSID_ContextMenuExt, action);
                        if ((action != ProcessAction.Remove) && !ok)
                        {
                            return false;
                        }

                        ok = this.WorkOnObject(d, "cn=domainDNS-Display", "adminContextMenu", CLSID_ContextMenuExt, action);
                        if ((action != ProcessAction.Remove) && !ok)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (DirectoryServicesCOMException dx)
            {
                ts.TraceEvent(TraceEventType.Error, 0, dx.ToString());
                // The error is logged and rethrown, so callers get an exception and not false from
                // a directory failure.
                throw;
            }

            return true;
        }

        /// <summary>
        /// Check if the entry is owned by ourselves (false if not set)
        /// </summary>
        /// <param name="s">the specifier</param>
        /// <returns>true looks like ours, false otherwise</returns>
        private bool OwnSpecifier(string s)
        {
            string s2 = s.ToUpperInvariant();

            // The match is a substring test on the braced, upper-cased form, so case and the place
            // of the GUID in the value do not matter. This is looser than ContainsGuid.
            if (s2.Contains(CLSID_ContextMenuExt.ToString("B").ToUpperInvariant()))
            {
                return true;
            }

            if (s2.Contains(CLSID_NotifyExt.ToString("B").ToUpperInvariant()))
            {
                return true;
            }

            if (s2.Contains(CLSID_UserPropExt.ToString("B").ToUpperInvariant()))
            {
                return true;
            }

            if (s2.Contains(CLSID_UserWizExt.ToString("B").ToUpperInvariant()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Work on one special directory entry
        /// </summary>
        /// <param name="d">the parent entry</param>
        /// <param name="childname">the child name</param>
        /// <param name="attributeName">the attribute name</param>
        /// <param name="guid">the GUID</param>
        /// <param name="action">the required action</param>
        /// <returns>true if successfull, false on any error</returns>
        private bool WorkOnObject(DirectoryEntry d, string childname, string attributeName, Guid guid, ProcessAction action)
        {
            DirectoryEntry d2 = GetChild(d, childname);
            // d2 is null when the language container lacks this child: the object fails, so
            // Check and Add report false and Remove goes on with the next object.
            if (d2 == null)
            {
                return false;
            }

            ts.TraceEvent(TraceEventType.Information, 0, "Object:" + d2.Path);

            List<string> propVals = GetPropertyStrings(d2, attributeName);

            bool exist = false;

            // List properties and setup exist
            for (int i = 0; i < propVals.Count; i++)
            {
                string s = propVals[i];
                if (ContainsGuid(s, guid))
                {
                    // During Remove the match is only recorded, not logged. The values that are
                    // actually removed are logged below.
                    if (action != ProcessAction.Remove)
                    {
                        ts.TraceEvent(TraceEventType.Information, 0, "  exist:" + attributeName + "= " + s);
                    }

                    exist = true;
                }
            }

            // Do what we are requested
            switch (action)
            {
                case ProcessAction.Check:
                    {
                        // Check fails as soon as one attribute of one language container lacks the
                        // GUID.
                        if (!exist)
                        {
                            return false;
                        }
                    }

                    break;

                case ProcessAction.Remove:
                    {
                        // Remove
                        propVals = GetPropertyStrings(d2, attributeName);
                        // The list is read again rather than reusing the first one, so the values
                        // removed are the ones stored at this moment.
                        List<string> toRemove = propVals.FindAll(this.OwnSpecifier);

                        foreach (string s in toRemove)
                        {
                            // Removes every value carrying any of the four CLSIDs of this
                            // registrar, not only the GUID passed in, and not only values in
                            // "index,{guid}" form. The same child and attribute can be visited
                            // twice without harm.
                            d2.Properties[attributeName].Remove(s);
                            ts.TraceEvent(TraceEventType.Information, 0, "  removed:" + attributeName + "= " + s);
                        }

                        // Committed even when nothing was removed, so every visited object is
                        // written to.
                        d2.CommitChanges();
                    }

                    break;

                case ProcessAction.Add:
                    {
                        // If unset, then insert
                        if (!exist)
                        {
                            // Find the max base
                            propVals = GetPropertyStrings(d2, attributeName);
                            int maxBase = GetMaxIndex(propVals);

                            // New value
                            string s = string.Format(CultureInfo.InvariantCulture, "{0},{1}", maxBase + 1, guid.ToString("B"));

                            // Add it if unset
                            d2.Properties[attributeName].Add(s);
                            d2.CommitChanges();
                            ts.TraceEvent(TraceEventType.Information, 0, "  added: " + attributeName + "= " + s);
                            // A fresh add reports success. When the value already existed, the
                            // method falls through and returns true because exist is set.
                            return true;
                        }
                    }

                    break;
            }

            // For Remove this is only whether the GUID was present beforehand, and the caller
            // ignores it.
            return exist;
        }

        /// <summary>
        /// Gets the max base index
        /// </summary>
        /// <param name="propVals">list of specifiers</param>
        /// <returns>max base index</returns>
        private static int GetMaxIndex(List<string> propVals)
        {
            // Starting at zero means the first index handed out is always 1 or higher, even when
            // the existing indexes are negative.
            int maxBase = 0;

            foreach (string s in propVals)
            {
                string[] parts = s.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);

                if (parts.Length > 0)
                {
                    // Each value must begin with an integer. A first token that is not a number
                    // makes int.Parse throw, and nothing here catches that.
                    int k = int.Parse(parts[0], CultureInfo.InvariantCulture);

                    if (k > maxBase)
                    {
                        maxBase = k;
                    }
                }
            }

            return maxBase;
        }

        /// <summary>
        /// Gets the property values as strings
        /// </summary>
        /// <param name="d">the directory entry</param>
        /// <param name="p">the property name</param>
        /// <returns>the property values</returns>
        private static List<string> GetPropertyStrings(DirectoryEntry d, string p)
        {
            List<string> res = new List<string>();

            try
            {
                if (d.Properties.Contains(p))
                {
                    // A single-valued attribute comes back as a string, and one with several
                    // values comes back as object[]. Both cases are flattened into one list, and
                    // empty strings are skipped.
                    string v = d.Properties[p].Value as string;

                    if (!string.IsNullOrEmpty(v))
                    {
                        res.Add(v);
                    }
                    else
                    {
                        object[] oo = d.Properties[p].Value as object[];

                        if (oo != null)
                        {
                            foreach (object o in oo)
                            {
                                v = o as string;

                                if (!string.IsNullOrEmpty(v))
                                {
                                    res.Add(v);
                                }
                            }
                        }
                    }
                }
            }
            catch (DirectoryServicesCOMException dx)
            {
                // A directory read error is not taken for an empty attribute: it is passed on,
                // so Add writes no duplicate value and Check reports no wrong state.
                Console.WriteLine(dx.ToString());
                throw;
            }

            return res;
        }
    }
}
