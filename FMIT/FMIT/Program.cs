/*
 * Starts the Windows Forms application. It reads a startup preference from fmit.cfg beside the
 * executable and uses it to decide whether the main form opens directly or the splash form comes
 * first. It records which form was shown in the MyForms flags.
 */
using System;
using System.Windows.Forms;
using System.IO;


namespace FMIT
{
    static class Program
    {

        public static string GetProgramFilesPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }
        public class MyForms
        {
            /// <summary>
            /// Set once in Main, before the chosen form runs, so other code can tell which form
            /// started the application.
            /// </summary>
            public static bool Form1IsUp = false;
            public static bool splashIsUp = false; 
        }
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
		int m_iPreference=0;
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        try
        {
            StreamReader sr= File.OpenText(System.Windows.Forms.Application.StartupPath + "\\fmit.cfg");
            string s = sr.ReadLine();
            sr.Close();
            // Only the first line of the file counts. A value of 1 opens the main form, and any
            // other number opens the splash form.
            m_iPreference=Convert.ToInt32(s);
        }
        catch
        {
            // On any read or parse failure, such as a missing file or non-numeric text, the file
            // is rewritten with "0" so that later starts show the splash form.
            string path = System.Windows.Forms.Application.StartupPath + "\\fmit.cfg";
            using (System.IO.TextWriter sw = new StreamWriter(path))
            {
                sw.Write("0");
            }
            m_iPreference=0;
        }
	


        if (m_iPreference==1)
        {
            MyForms.Form1IsUp = true;
            Application.Run(new Form1());
        }
        else
        {
            MyForms.splashIsUp = true;
            Application.Run(new splash());
        }
        }
    }
}
