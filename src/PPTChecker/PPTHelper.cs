/*
 * Probes once for a usable PowerPoint COM server by creating an application object, then adding
 * and closing a presentation, and caches the outcome in a nullable flag. The version and
 * pptx-support properties read IsPowerpointInstalled first, so the first access to any property
 * runs the probe and later accesses reuse the cached instance.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Runtime.InteropServices;

namespace PPTChecker
{
    public class PPTHelper
    {
        /// <summary>
        /// Returns if the powerpoint is installed on the pc.
        /// </summary>
        public static bool IsPowerpointInstalled
        {
            get
            {
                // Null means not yet probed; once set to true or false, a failed probe is never
                // retried.
                if (c_IsPowerpointInstalled is null)
                {
                    try
                    {
                        // Check registry for Powerpoint.Application
                        Type appType = Type.GetTypeFromProgID("Powerpoint.Application");

                        m_PowerpointInstanse = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B")));

                        // Adding and closing a windowless presentation confirms the server can
                        // open presentations, not just that it can be created.
                        Presentation tmp = m_PowerpointInstanse.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoFalse);
                        tmp.Close();

                        c_IsPowerpointInstalled = true;
                    }
                    catch (Exception)
                    {
                        c_IsPowerpointInstalled = false;

                        // Clearing the instance keeps the other properties from using it when the
                        // flag is false.
                        m_PowerpointInstanse = null;
                    }
                }

                return c_IsPowerpointInstalled.Value;
            }
        }

        /// <summary>
        /// Checks if the powerpoint version supports pptx.
        /// </summary>
        public static bool IsSupportExtensionPPTX
        {
            get
            {
                if (!IsPowerpointInstalled)
                    return false;

                // Exact string match: for example "16.0" returns true, while any unlisted string
                // such as "17.0" falls through to false.
                switch (m_PowerpointInstanse.Version)
                {
                    case "11.0": // Office 2003
                        return false;

                    case "12.0": // Office 2007
                    case "13.0":
                    case "14.0": // Office 2010
                    case "15.0": // Office 2013
                    case "16.0": // Office 2016 and later
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns the version of the installed powerpoint.
        /// </summary>
        public static string PPTVersion
        {
            get
            {
                if (!IsPowerpointInstalled)
                    return "Unknown";

                return m_PowerpointInstanse.Version;
            }
        }

        // Store the powerpoint instanse for later
        private static bool? c_IsPowerpointInstalled = null;
        /// <summary>
        /// Shared by all three properties and assigned only by the probe.
        /// </summary>
        private static Application m_PowerpointInstanse = null;
    }
}
