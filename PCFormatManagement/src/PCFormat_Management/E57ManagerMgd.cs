/*
 * Runs an external E57 helper executable for each query, using a native PCFormat_Manager only to
 * find that executable. Each query reads the executable name and directory from the native object
 * and builds a command line with escaped, quoted paths. It starts the process hidden with standard
 * output redirected, waits for it to exit and keeps its exit code. GetGeneralData and
 * GetGeneralData2 then parse the ';'-separated output into caller arrays or PCDataFormatMgd
 * records, while GetImage ignores the output. Dispose frees the native object, and after that
 * every query returns 0 without starting a process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using PointCloudLoaderThread;

namespace PCFormat_Management
{
    /// <summary>
    /// Descrizione di riepilogo per E57ManagerMgd
    /// </summary>
    public class E57ManagerMgd : IPCFormatMgd, IDisposable
    {
        /// <summary>
        /// Native manager created in the constructor and freed in ___dtor. Each query checks it for
        /// null and reads both the executable name and the base path from it.
        /// </summary>
        private unsafe PCFormat_Manager* _e57;

        public unsafe E57ManagerMgd()
        {
            // The block comes from Module1.malloc and is initialized in place by the native
            // constructor; ___dtor undoes these two steps in reverse order.
            _e57 = (PCFormat_Manager*)Module1.malloc(sizeof(PCFormat_Manager));
            Module1.ctor_PCFormat_Manager(_e57, "E57Manager.exe");
        }

             #region IDisposable Members

        /// <summary>
        /// Only a call with disposing set to true releases the native manager; with false nothing
        /// is freed.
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


       
       
        private unsafe void ___dtor()
        { 

            // The null check and the reset below mean a second Dispose skips the native calls
            // instead of freeing the same block again.
            if (_e57 != null)
            {

                // The native destructor runs before the memory goes back, mirroring the
                // malloc-then-construct order of the constructor.
                Module1.dtor_PCFormat_Manager(_e57);
                Module1.delete(_e57, sizeof(PCFormat_Manager)); // sizeof
            _e57 = null; 
            }
         
            // Keeps the instance reachable until the native pointer work above is finished.
            GC.KeepAlive(this);
            return;
        }

        // rende sicuro un valore da passare fra virgolette sulla riga di comando
        private static string EscapeArgument(string value)
        {
            // Applies the Windows command-line quoting rules for a value the caller wraps in
            // quotes. Backslashes are counted and doubled only when a quote or the end of the
            // string follows. A null value is returned as null, which the caller's concatenation
            // turns into an empty quoted argument.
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
                    // Backslashes before a quote are doubled and one more escapes the quote
                    // itself, so a\"b becomes a\\\"b.
                    sb.Append('\\', backslashes * 2 + 1);
                    sb.Append('"');
                }
                else
                {
                    // Backslashes not followed by a quote are literal and are copied unchanged, so
                    // C:\dir\f stays C:\dir\f.
                    sb.Append('\\', backslashes);
                    sb.Append(c);
                }
                backslashes = 0;
            }
            // Trailing backslashes are doubled so they can't escape the closing quote the caller
            // appends: C:\dir\ becomes C:\dir\\.
            sb.Append('\\', backslashes * 2);
            return sb.ToString();
        }



        /// <summary>
        /// Runs the helper with the verb, the quoted file path and the scan number, for example X
        /// "C:\a.e57" 2. It returns the helper's exit code, or 0 when the native manager has been
        /// released. The first rowCol.Length output tokens fill rowCol, and the last two become the
        /// sensor model and the date.
        /// </summary>
        public unsafe int GetGeneralData(string functionName, string source_filepath, int scanNum,// in
            double[] rowCol, ref string sensormodel, ref string scan_date) // out
        {
    // acquisisce tutti i dati generali di una nuvola di punti


            int ret_status = 0; // return value : status

            string bin_path;

            if (_e57 != null)
            {

                // Reads the first pointer-sized field of the native object as a pointer to a
                // null-terminated 8-bit string and uses that string as the executable file name.
                string binary_name = new string(*(sbyte**)_e57);
            // 2048-byte scratch buffer that getBinPath fills and that is read back as a
            // null-terminated UTF-16 string. Only its directory part is kept, so for
            // D:\app\host.dll the command becomes D:\app\ followed by the executable name.
            char* cpath = (char*)Module1.malloc(2048);
            Module1.getBinPath(_e57, cpath);
            bin_path = new string(cpath);
            bin_path = System.IO.Path.GetDirectoryName(bin_path);
            bin_path = bin_path + "\\" + binary_name;
            Module1.delete(cpath, 2);


            string open_quote = " \"";
            string close_quote = "\"";
            string sp = " ";
            
            // The path is escaped and quoted so spaces and quotes survive as one argument; the
            // scan number follows unquoted after a single space.
            string s_exec = functionName + open_quote + EscapeArgument(source_filepath) + close_quote+sp+scanNum.ToString();

 

            ProcessStartInfo start_info = new ProcessStartInfo(bin_path);
            start_info.Arguments = s_exec;
            // Shell execution must be off for standard output to be redirected; the two window
            // settings keep the helper from showing a console.
            start_info.UseShellExecute = false;
            start_info.RedirectStandardOutput = true;
            start_info.CreateNoWindow = true;
            start_info.WindowStyle = ProcessWindowStyle.Hidden;
            try { 


                Process process = Process.Start(start_info);
                // Output is read to the end before WaitForExit, so the helper can't stall on a
                // full pipe while this side waits for it to exit.
                string rets = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // The exit code is stored before parsing, so it is the value returned even when
                // parsing then throws.
                ret_status = process.ExitCode;

                // PARSING QUI

                string Delimiters = ";";
                        // string con elenco modelli
                        string[] words = rets.Split(new string[] { Delimiters }, StringSplitOptions.RemoveEmptyEntries);

                        // Each token is parsed with the current culture, and a token that fails to
                        // parse gives 0. Given output 1200;800;M;D and a two-slot rowCol, rowCol
                        // becomes {1200, 800}, the model M and the date D. Empty fields are
                        // dropped by the split, so an empty value shifts later tokens one place to
                        // the left.
                        double val;
                        int i;
                        for (i = 0; i < rowCol.Length; i++)
                        {
                            val = 0;
                            double.TryParse(words[i], out val);
                            rowCol[i] = val;
                        }
                        // localizzo i rimanenti valori nel buffer .... . 

                        sensormodel = words[words.Length - 2];
                        // Model and date are taken from the end, so they are found even when the
                        // output has more numbers than rowCol holds. Too few tokens raise an index
                        // error that goes to the catch below, and the slots already written stay
                        // set.
                        scan_date = words[words.Length - 1];

            }
            catch (Exception e) // qui mostriamo eccezioni se necessario / altrimenti in tutti gli altri metodi
            {

                    // Any failure, from a missing executable to a short output, is shown in a
                    // message box with the executable path appended and is not rethrown.
                    string s_mbox = e.Message;
                    s_mbox = s_mbox + sp;
                    s_mbox = s_mbox + bin_path;
                    System.Windows.Forms.MessageBox.Show(s_mbox);
            }

            }



            GC.KeepAlive(this);
            return ret_status;
        }

        /// <summary>
        /// Carica nel buffer dove puntatore è pc_list tutti i parametri generali 
        /// di tutte le scansioni di dei file in source_filepath
        /// </summary>
        /// <param name="functionName">metodo</param>
        /// <param name="source_filepath">file o directory</param>
        /// <param name="pc_list">puntatore di destinazione dei dati</param>
        public unsafe int GetGeneralData2(string functionName, string source_filepath, // in
            List<PCDataFormatMgd> pc_list) // inout, PC Data Format list
        {
            // acquisisce tutti i dati generali di una nuvola di punti


            int ret_status = 0; // return value : status

            string bin_path;

            // When the native manager has been released, pc_list is left untouched and 0 is
            // returned.
            if (_e57 != null)
            {
                string binary_name = new string(*(sbyte**)_e57);
                char* cpath = (char*)Module1.malloc(2048);
                Module1.getBinPath(_e57, cpath);
                bin_path = new string(cpath);
                bin_path = System.IO.Path.GetDirectoryName(bin_path);
                string backslash = "\\";
                bin_path = bin_path + backslash + binary_name;
                Module1.delete(cpath, 2);


                string open_quote = " \"";
                string close_quote = "\"";
                string sp = " ";

                // Unlike GetGeneralData, only the verb and the quoted path are passed, with no
                // scan number.
                string s_exec = functionName + open_quote + EscapeArgument(source_filepath) + close_quote;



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

                    if (rets.Length > 0)
                    {
                        // Any non-empty output replaces the exit code with 1. Empty output keeps
                        // the exit code and adds nothing to pc_list.
                        ret_status = 1; // positive return value
                        // Records are split on '|' and fields on ';', with empty pieces dropped.
                        // For example, S1;M;D;0;1000;2000;2|S2;M;D;1;900;1800;2 appends two
                        // entries to pc_list after any it already held.
                        string DelimiterScans = "|";
                        // string con elenco modelli
                        string[] ParsedScans = rets.Split(new string[] { DelimiterScans }, StringSplitOptions.RemoveEmptyEntries);

                        string Delimiters = ";";
                        // parsing di ogni scan da # a #
                        string[] words;

                        long tmp=0;

                        int i;
                        for (i = 0; i < ParsedScans.Length; i++) // pieno pc_list
                        {
                             words = ParsedScans[i].Split(new string[] { Delimiters }, StringSplitOptions.RemoveEmptyEntries);

                             PCDataFormatMgd ppc;
                             // A new object per record, so the loading fields not set below keep
                             // the constructor defaults, for example sampling 1, reflection mode 2
                             // and load color 1.
                             ppc = new PCDataFormatMgd();

                             int l;
                             // The field position decides its meaning: name, sensor model, date,
                             // scan index, row count, column count, scan count. Fields past the
                             // seventh are ignored, and missing fields keep the defaults.
                             for (l = 0; l < words.Length; l++)
                             { 
                            // set data of words[i]
                                 switch (l)
                                 { 
                                     case 0:
                                         ppc._name = words[0];
                                         break;
                                     case 1:
                                        ppc._sensormodel = words[1];
                                        break;
                                     case 2:
                                        ppc._date = words[2];
                                        break;
                                     case 3:
                                         // Numbers are parsed as long and then cast to int; a
                                         // field that fails to parse gives 0.
                                         tmp = 0;
                                         long.TryParse(words[3], out tmp);

                                         ppc._scanIndex = (int)tmp;

                                         tmp = 0;
                                         long.TryParse(words[l], out tmp);
                                         ppc._rowNum = (int)tmp;

                                         break;
                                     case 4:
                                         tmp = 0;
                                         long.TryParse(words[l], out tmp);

                                         ppc._rowNum = (int)tmp;
                                         break;


                                          // this is for columnst
                                     case 5:
                                         tmp = 0;
                                         long.TryParse(words[5], out tmp);
                                         ppc._colNum = (int)tmp;
                                         break;
                                     case 6:
                                         tmp = 0;
                                         long.TryParse(words[6], out tmp);
                                         ppc._scanNum = (int)tmp;
                                         break;                                     
                                 }

                             }
                         
                            

                             // after all memorize
                             pc_list.Add(ppc); // metti in lista da riempire
                        
                        }
                       

                     
                    }

                }
                catch (Exception e) // qui mostriamo eccezioni se necessario / altrimenti in tutti gli altri metodi
                {

                    // Errors are reported as in GetGeneralData; records appended before the
                    // failure stay in pc_list.
                    string s_mbox = e.Message;
                    s_mbox = s_mbox + sp;
                    s_mbox = s_mbox + bin_path;
                    System.Windows.Forms.MessageBox.Show(s_mbox);
                }

            }



            GC.KeepAlive(this);



            return ret_status;
        }// GetGeneralData2


       /// <summary>
       /// Converte in intensity Image la nuvola di punti
       /// </summary>
       /// <param name="source_filepath">NomeFile</param>
       /// <param name="destpath">DEstPath</param>
       /// <param name="scanNum">numbero scans interne nel file</param>
       /// <param name="applymask">bool apply color buffer mask</param>
       public virtual unsafe int GetImage(string source_filepath, string fileName, string destpath, // in
           int scanNum, int applymask, // in
               double[] rowCol) // in out
       {
           // The verb is fixed. The arguments follow in this order: source, destination, file
           // name, scan number, mask flag.
           string functionName = "GetBmpImage";

        int ret_status = 0; // return value : status

       
        if (_e57 != null)
        {

            string bin_path;
            string binary_name = new string(*(sbyte**)_e57);

            char* cpath = (char*)Module1.malloc(2048);
            Module1.getBinPath(_e57, cpath);
            bin_path = new string(cpath);
            bin_path = System.IO.Path.GetDirectoryName(bin_path);
            string backslash = "\\";
            bin_path = bin_path + backslash + binary_name;
            Module1.delete(cpath, 2);



            string open_quote = " \"";
            string close_quote = "\"";
            string sp = " ";
            
            string s_exec;

            // One trailing backslash is removed before quoting, so C:\scans\ is passed as
            // C:\scans. A null source or destination throws here, before the try, so it reaches
            // the caller instead of the message box.
            if (source_filepath.EndsWith(backslash))
            {
                s_exec = functionName + open_quote + EscapeArgument(source_filepath.Substring(0, source_filepath.Length - 1)) + close_quote;
            }
            else
            {
                s_exec = functionName + open_quote + EscapeArgument(source_filepath) + close_quote;
            }

            // dest path
            if (destpath.EndsWith(backslash))
            {
                s_exec = s_exec + open_quote + EscapeArgument(destpath.Substring(0, destpath.Length - 1)) + close_quote;
            }
            else
            {
                s_exec = s_exec + open_quote + EscapeArgument(destpath) + close_quote;
            }


            // The file name is passed as given, with no backslash trimming.
            s_exec = s_exec + open_quote + EscapeArgument(fileName) + close_quote;

            s_exec = s_exec + sp + scanNum.ToString();
            s_exec = s_exec + sp + applymask.ToString();

            ProcessStartInfo start_info = new ProcessStartInfo(bin_path);
            start_info.Arguments = s_exec;
            start_info.UseShellExecute = false;
            start_info.RedirectStandardOutput = true;
            start_info.CreateNoWindow = true;
            start_info.WindowStyle = ProcessWindowStyle.Hidden;
            try
            {

                Process process = Process.Start(start_info);
                // Output is drained so the helper can't block, but it isn't parsed; only the exit
                // code is returned.
                string rets = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                ret_status = process.ExitCode;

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
    }





    }
}
