/*
 * Plain classes that the SQLite library maps to local tables. MainMenu and Settings have an
 * integer Id that SQLite assigns on insert. DefaultUser marks no property as a key.
 */
using SQLite;

namespace Mivenia.Mobil.Model.Data
{
    public class DefaultUser
    {
        public int DefultID { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Employee { get; set; }
    }

    public class MainMenu
    {
        /// <summary>
        /// With AutoIncrement the Id value of a new row is ignored on insert, so new rows can leave
        /// it at 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Title { get; set; }
        public string Param { get; set; }
        public string BgImageSource { get; set; }
        public int OrderNo { get; set; }
    }

    public class Settings
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string SetName { get; set; }
        public string SetValue { get; set; }
        public string SpecialValue { get; set; }
        public int Group { get; set; }
    }
}
