using System.IO;
using Galvelin.Common.Extensions;
using Galvelin.Common.Services.IO;
using Galvelin.Connect;
using Galvelin.Connectivity.UI.ViewServiceLayer.Resources;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Helpers
{
    public static class FileHelper
    {
        public static string GenerateReportFullFilePath(string path, string fileName)
        {
            // Only the file part of fileName is kept, so folders in the name cannot redirect the
            // report.
            return Path.Combine(path, string.Format(ValidationReportResources.ReportFileName, Path.GetFileName(fileName)));
        }

        public static string ConvertExcelFileName(string fileName, PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType)
        {
            // Excel names keep their extension before the new one is added; other names lose it
            // first, so a.txt becomes a plus the CSV or ZIP suffix. Both lose any folder, as the
            // view asks for reports by bare file name.
            if (Path.GetExtension(fileName)?.ToUpper() == ".XLS" || Path.GetExtension(fileName)?.ToUpper() == ".XLSX")
            {
                fileName = Path.GetFileName(fileName);
                fileName = postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.Csv ? fileName.GetCsvFileName() : fileName.GetZipFileName();
                return fileName;
            }

            fileName = postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.Csv ? Path.GetFileNameWithoutExtension(fileName).GetCsvFileName() : Path.GetFileNameWithoutExtension(fileName).GetZipFileName();
            
            return fileName;
        }

        public static string SaveFileFromByteArray(string fileName, byte[] fileContent)
        {
            fileContent.ThrowIfNull();

            // A unique name is chosen so an existing report is not overwritten; the name actually
            // written is returned.
            var fName = FileManager.GetUniqueFileName(fileName);
            using (FileStream fs = File.Create(fName))
            {
                fs.Write(fileContent, 0, fileContent.Length);
            }
            return fName;
        }
    }
}
