/*
 * Thin static wrappers over System.IO that write or read a whole text file and delete files in one
 * folder; each call stands alone and shares no state.
 */
using System.IO;
using System.Collections.Generic;

namespace JalvaNix.Utils
{
    public static class BMFileIO
    {
        public static void SaveFileToPath(string filePath, string data)
        {
            File.WriteAllText(filePath, data);
        }

        public static void CleanFolder(string folderPath, List<string> exceptionList = null)
        {
            var files = Directory.GetFiles(folderPath);
        
            foreach (var filePath in files)
            {
                if (exceptionList == null)
                    File.Delete(filePath);
                else
                {
                    var fileName = Path.GetFileName(filePath);
                    // Names are matched as bare file names with case-sensitive string equality, so
                    // "a.txt" in the list keeps folder/a.txt but not folder/A.txt; subfolders are
                    // left alone because GetFiles lists only top-level files.
                    if (!exceptionList.Contains(fileName))
                    {
                        File.Delete(filePath);
                    }
                }            
            }
        }
    
        public static string LoadFileDataFromPath(string filePath)
        {
            return File.ReadAllText(filePath);
        }
    }
}
