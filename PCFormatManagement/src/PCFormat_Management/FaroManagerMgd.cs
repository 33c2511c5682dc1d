/*
 * Runs an external Faro helper executable, found through a native PCFormat_Manager, to read scan
 * dimensions, produce bitmaps and read single points. Each method builds an escaped, quoted
 * command line from the native object's executable name and directory. It runs the helper hidden,
 * reads its whole standard output, waits for exit and returns the exit code. The ';'-separated
 * output is then parsed into the caller's rowCol array. Dispose frees the native object. After
 * that, GetGeneralData warns with a message box, while the other two methods return 0 silently.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using PointCloudLoaderThread;

namespace PCFormat_Management
{
    /// <summary>
    /// Descrizione di riepilogo per FaroManagerMgd
    /// </summary>
    public class FaroManagerMgd : IDisposable
    {
        /// <summary>
        /// Native manager created for FaroManager.exe in the constructor. Every method reads the
        /// helper's name and directory from it and skips all work once it is null.
        /// </summary>
        private unsafe PCFormat_Manager* _faro;

        public unsafe FaroManagerMgd()
        {
            // Allocated with Module1.malloc and constructed in place; ___dtor destroys and then
            // frees it, in that order.
            _faro = (PCFormat_Manager*)Module1.malloc(sizeof(PCFormat_Manager));
            Module1.ctor_PCFormat_Manager(_faro, "FaroManager.exe");
        }

        private unsafe void ___dtor()
        {
            // Null check plus the reset below let Dispose run more than once without releasing the
            // block twice.
            if (_faro != null)
            {
                Module1.dtor_PCFormat_Manager(_faro);
                Module1.delete(_faro, sizeof(PCFormat_Manager)); // sizeof
                _faro = null;
            }
            GC.KeepAlive(this);
            return;
        }

        // rende sicuro un valore da passare fra virgolette sulla riga di comando
        private static string EscapeArgument(string value)
        {
            // Quotes a value for the Windows command line: a\"b becomes a\\\"b, and C:\d\ becomes
            // C:\d\\ so the trailing backslash can't swallow the closing quote. Null is passed
            // back unchanged.
            if (value == null)
                return value;

            StringBuilder sb = new StringBuilder();
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                    sb.Append('"');
                }
                else
                {
                    sb.Append('\\', backslashes);
                    sb.Append(c);
                }
                backslashes = 0;
            }
            sb.Append('\\', backslashes * 2);
            return sb.ToString();
        }

        /// <summary>
        /// The command is the verb, the quoted path and the scan number. The ';' tokens of the
        /// output fill rowCol in order, with unparsable tokens stored as 0, and the helper's exit
        /// code is returned.
        /// </summary>
        public unsafe int GetGeneralData(string functionName, string source_filepath, int scanNum,// in
            double[] rowCol) // out
        {
    // acquisisce tutti i dati generali di una nuvola faro


            int ret_status = 0; // return value : status

            string bin_path;

            if (_faro != null)
            {

                // The first field of the native object is read as an 8-bit executable name, and
                // getBinPath's UTF-16 result supplies only the directory it is joined to.
                string binary_name = new string(*(sbyte**)_faro);
                char* cpath = (char*)Module1.malloc(2048);
                Module1.getBinPath(_faro, cpath);
                bin_path = new string(cpath);
                bin_path = System.IO.Path.GetDirectoryName(bin_path);
                bin_path = bin_path + "\\" + binary_name;
                Module1.delete(cpath, 2);


                string open_quote = " \"";
                string close_quote = "\"";
                string sp = " ";

                string s_exec = functionName + open_quote + EscapeArgument(source_filepath) + close_quote + sp + scanNum.ToString();


                ProcessStartInfo start_info = new ProcessStartInfo(bin_path);
                start_info.Arguments = s_exec;
                start_info.UseShellExecute = false;
                start_info.RedirectStandardOutput = true;
                start_info.CreateNoWindow = true;
                start_info.WindowStyle = ProcessWindowStyle.Hidden;
                try
                {

                    Process process = Process.Start(start_info);
                    // Reading all output before WaitForExit keeps the helper from stalling on a
                    // full pipe.
                    string rets = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    ret_status = process.ExitCode;

                    // PARSING QUI

                    string Delimiters = ";";
                    // string con elenco modelli
                    string[] words = rets.Split(new string[] { Delimiters }, StringSplitOptions.RemoveEmptyEntries);

                    double val;
                    int i;
                    // With output 10;20 and a two-slot rowCol, the result is {10, 20}. Output with
                    // fewer tokens than slots throws into the catch after the earlier slots were
                    // written.
                    for (i = 0; i < rowCol.Length; i++)
                    {
                        val = 0;
                        double.TryParse(words[i], out val);
                        rowCol[i] = val;
                    }


                }
                catch (Exception e) // qui mostriamo eccezioni se necessario / altrimenti in tutti gli altri metodi
                {

                    string s_mbox = e.Message;
                    s_mbox = s_mbox + sp;
                    s_mbox = s_mbox + bin_path;
                    System.Windows.Forms.MessageBox.Show(s_mbox);
                }

            }
            else
            {

                // Only this method warns when the native manager has been released; GetFaroBitmap
                // and ReadSinglePoint just return 0.
                System.Windows.Forms.MessageBox.Show("PointCloudmanager: not allocated class.");

            }



            GC.KeepAlive(this);
            return ret_status;
        }

       
        /// <summary>
        /// The arguments follow in this order: source, file name, destination, then the numeric
        /// options. Only the first output token is used, parsed as an int into rowCol[0].
        /// </summary>
        public unsafe int GetFaroBitmap(string functionName, string source_filepath, string filename, string destpath, // in
            int scanNum, int scanLoadColor, int scanReflectionModeNum, double[] rowCol) // out
        {
            int ret_status = 0; // return value : status

            string bin_path;
           
            if (_faro != null)
            {
 
            string binary_name = new string(*(sbyte**)_faro);
            char* cpath = (char*)Module1.malloc(2048);
            Module1.getBinPath(_faro, cpath);
            bin_path = new string(cpath);
            bin_path = System.IO.Path.GetDirectoryName(bin_path);
            string backslash="\\";
            bin_path = bin_path + backslash + binary_name;
            Module1.delete(cpath, 2);


            string open_quote = " \"";
            string close_quote = "\"";
            string sp = " ";
            
            string s_exec;

            // Only the source and destination lose one trailing backslash, so a folder written as
            // C:\scans\ is passed as C:\scans; the file name is passed as given.
            if (source_filepath.EndsWith(backslash))
            {
                s_exec = functionName + open_quote + EscapeArgument(source_filepath.Substring(0, source_filepath.Length - 1)) + close_quote;
            }
            else
            {
                s_exec = functionName + open_quote + EscapeArgument(source_filepath) + close_quote;
            }



            
            s_exec = s_exec + open_quote + EscapeArgument(filename) + close_quote;
            // dest path
            if (destpath.EndsWith(backslash))
            {
                s_exec = s_exec + open_quote + EscapeArgument(destpath.Substring(0, destpath.Length - 1)) + close_quote;
            }
            else
            {
                s_exec = s_exec + open_quote + EscapeArgument(destpath) + close_quote;
            }

            // The numeric options follow unquoted, each preceded by one space.
            s_exec = s_exec + sp + scanNum.ToString() + sp + scanNum.ToString() + sp + scanLoadColor.ToString() + sp + scanReflectionModeNum.ToString();

 

            ProcessStartInfo start_info = new ProcessStartInfo(bin_path);
            start_info.Arguments = s_exec;
            start_info.UseShellExecute = false;
            start_info.RedirectStandardOutput = true;
            start_info.CreateNoWindow = true;
            start_info.WindowStyle = ProcessWindowStyle.Hidden;
            try { 


                Process process = Process.Start(start_info);
                string rets = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                ret_status = process.ExitCode;

                // PARSING QUI

                string Delimiters = ";";
                        // string con elenco modelli
                        string[] words = rets.Split(new string[] { Delimiters }, StringSplitOptions.RemoveEmptyEntries);

                        int tmp;

                            tmp=0;
                            // A non-integer first token such as 3.5 fails int.TryParse and stores
                            // 0. Empty output or an empty rowCol throws into the catch.
                            int.TryParse(words[0], out tmp);

                            rowCol[0] = tmp;



            }
            catch (Exception e) // qui mostriamo eccezioni se necessario / altrimenti in tutti gli altri metodi
            {
  
                    string s_mbox = e.Message;
                    s_mbox = s_mbox + sp;
                    s_mbox = s_mbox + bin_path;
                    System.Windows.Forms.MessageBox.Show(s_mbox);
            }

            }
            
            GC.KeepAlive(this);




            return ret_status;
        } //GetFaroBitmap


        /// <summary>
        /// Uses the fixed verb ReadSinglePoint with the quoted path and six integers: scan,
        /// withrototrans flag, x and y position, load color and reflection mode. The output's ';'
        /// tokens fill rowCol in order; for example, 1.5;2.5;3.5 gives three values when the
        /// current culture uses '.' as the decimal separator.
        /// </summary>
        public unsafe int ReadSinglePoint(string full_filepath, int scanNum, int withrototrans, int pt_posx, int pt_posy, int scanLoadColor, int scanReflectionModeNum, double[] rowCol)
        {
            int ret_status = 0;


            string bin_path;
 

            if (_faro != null)
            {
            string binary_name = new string(*(sbyte**)_faro);
            char* cpath = (char*)Module1.malloc(2048);
            Module1.getBinPath(_faro, cpath);
            bin_path = new string(cpath);
            bin_path = System.IO.Path.GetDirectoryName(bin_path);
            string backslash="\\";
            bin_path = bin_path + backslash + binary_name;
            Module1.delete(cpath, 2);


            string s_exec;

            string sp = " ";
            string open_quote = " \"";
            string close_quote = "\"";

            s_exec = "ReadSinglePoint";
            // Unlike the bitmap call, the path keeps any trailing backslash, which EscapeArgument
            // doubles.
            s_exec = s_exec + open_quote + EscapeArgument(full_filepath) + close_quote;

            s_exec = s_exec + sp + scanNum.ToString() + sp + withrototrans.ToString() + sp + pt_posx.ToString() + sp + pt_posy.ToString() +sp+ scanLoadColor.ToString() + sp + scanReflectionModeNum.ToString();

            ProcessStartInfo start_info = new ProcessStartInfo(bin_path);
            start_info.Arguments = s_exec;
            start_info.UseShellExecute = false;
            start_info.RedirectStandardOutput = true;
            start_info.CreateNoWindow = true;
            start_info.WindowStyle = ProcessWindowStyle.Hidden;
            try
            {
                    Process process = Process.Start(start_info);
                    string rets = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    ret_status = process.ExitCode;

                    // PARSING QUI

                    string Delimiters = ";";
                    // string con elenco modelli
                    string[] words = rets.Split(new string[] { Delimiters }, StringSplitOptions.RemoveEmptyEntries);

                    double val;
                    int i;
                    for (i = 0; i < rowCol.Length; i++)
                    {
                        val = 0;
                        double.TryParse(words[i], out val);
                        rowCol[i] = val;
                    }


                }
            catch (Exception e) // qui mostriamo eccezioni se necessario / altrimenti in tutti gli altri metodi
            {

                    // Failures are shown with the executable path and not rethrown; the exit code,
                    // if one was read, is still returned.
                    string s_mbox = e.Message;
                    s_mbox = s_mbox + sp;
                    s_mbox = s_mbox + bin_path;
                    System.Windows.Forms.MessageBox.Show(s_mbox);
            }
            }
            GC.KeepAlive(this);
            return ret_status;
        } // ReadSinglePoint





        #region IDisposable Members

        /// <summary>
        /// Only the disposing path frees the native manager; false does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ___dtor();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
