/*
 * Small carrier types for lookup and menu lists: code and name pairs, main-menu entries, receipt
 * types and protocols. They have no behavior and no defaults.
 */
using Mivenia.Mobil.Model.Data;

namespace Mivenia.Mobil.Model.Tool
{
    public class AccessCode
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Has Title, BgImageSource and Param like the stored MainMenu, but no Id or OrderNo. Count is
    /// held as a string.
    /// </summary>
    public class MainMenuModel
    {
        public string Title { get; set; }
        public string BgImageSource { get; set; }
        public string Param { get; set; }
        public string Count { get; set; }
    }

    public class ReceiptType
    {
        public int Type { get; set; }
        public string ReceiptName { get; set; }
    }

    public class ServiceProtocol
    {
        public int Type { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
