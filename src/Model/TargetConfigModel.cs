/*
 * Connection settings of one target; IpBookmark persists only the bookmark name, IP and port,
 * leaving IsHttps and CurrentLanguage unsaved.
 */
namespace WebGate.Model
{
    class TargetConfigModel : ModelBase
    {
        public string TargetIp { get; set; }
        public string TargetPort { get; set; }
        public bool IsHttps { get; set; }
        public string CurrentLanguage { get; set; }
        public string BookMarkName { get; set; }
    }
}
