// Stand-in for the EPPlus 5 API that this program calls (ExcelPackage.LicenseContext and the
// LicenseContext enum); only EPPlus 4.5.3.3 is served, so the workbook work is handed on to it.
extern alias EPPlus4;
using System;

namespace OfficeOpenXml
{
    public enum LicenseContext
    {
        Commercial,
        NonCommercial
    }

    public class ExcelPackage : IDisposable
    {
        /// <summary>
        /// Must be set before the first package is created.
        /// </summary>
        public static LicenseContext? LicenseContext { get; set; }

        private readonly EPPlus4::OfficeOpenXml.ExcelPackage package;

        public ExcelPackage()
        {
            if (LicenseContext == null)
            {
                throw new InvalidOperationException("Please set the ExcelPackage.LicenseContext property.");
            }
            package = new EPPlus4::OfficeOpenXml.ExcelPackage();
        }

        public EPPlus4::OfficeOpenXml.ExcelWorkbook Workbook => package.Workbook;

        public byte[] GetAsByteArray() => package.GetAsByteArray();

        public void Dispose() => package.Dispose();
    }
}
