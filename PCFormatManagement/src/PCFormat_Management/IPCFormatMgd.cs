namespace PCFormat_Management
{
    /// <summary>
    /// Interfaccia dei gestori di formato che convertono una scansione in immagine
    /// </summary>
    public interface IPCFormatMgd
    {
        /// <summary>
        /// E57ManagerMgd returns the converter exit code, or 0 once disposed.
        /// </summary>
        int GetImage(string source_filepath, string fileName, string destpath, // in
            int scanNum, int applymask, // in
            double[] rowCol); // in out
    }
}
