/*
 * Download state shared by the downloading and unpack view models. DownloadDirectory defaults to a
 * Client folder under the application base directory, and the cab paths and Asian flag are filled
 * after Client.zip is extracted.
 */
using System;

namespace WebGate.Model
{
    class TargetDownloadingModel : ModelBase
    {
        public string DownloadDirectory { get; set; } = AppDomain.CurrentDomain.BaseDirectory + "Client\\";
        public string RuntimeCabFilePath { get; set; }
        public string AsianCabFilePath { get; set; }
        public bool IsCabUnpack { get; set; }
        public bool IsAsianCabUnpack { get; set; }
    }
}
