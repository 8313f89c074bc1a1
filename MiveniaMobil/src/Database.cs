/*
 * Wraps a local SQLite store that holds a default user, named settings and main menu shortcuts,
 * with async read, insert, update and delete calls for each table. The constructor blocks until
 * all three tables exist, so later calls can rely on them. The service URL is kept as a Settings
 * row named ServiceUrl, which GetServerSet and DeleteServisUrl both find by that name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mivenia.Mobil.Model.Data;
using SQLite;

namespace Mivenia.Mobil;

public class Database
{
    readonly SQLiteAsyncConnection _connection;

    public Database(string dbPath)
    {
        // The true argument makes sqlite-net store DateTime values as ticks.
        _connection = new SQLiteAsyncConnection(dbPath, true);
        _connection.CreateTableAsync<DefaultUser>().Wait();
        _connection.CreateTableAsync<Settings>().Wait();
        _connection.CreateTableAsync<MainMenu>().Wait();
    }
    public Task<DefaultUser> GetDefaultUser()
    {
        // Gives null when no user row is stored.
        return _connection.Table<DefaultUser>().FirstOrDefaultAsync();
    }
    public Task<int> ClearDefaultUser()
    {
        return _connection.DeleteAllAsync<DefaultUser>();
    }
    public Task<int> InsertDefaultUser(int Id, string username, string password, string code, string employee)
    {
        return _connection.InsertAsync(new DefaultUser { DefultID = Id, UserName = username, Password = password, UserCode = code, Employee = employee });
    }
    public Task<Settings> GetServerSet()
    {
        // Only the first row named ServiceUrl is returned, or null if there is none.
        return _connection.Table<Settings>().FirstOrDefaultAsync(x => x.SetName == "ServiceUrl");
    }
    public Task<int> InsertSetting(string settingName, string settingValue, string specialCode, int group)
    {
        return _connection.InsertAsync(new Settings { SetValue = settingValue, SpecialValue = specialCode, SetName = settingName, Group = group });
    }
    public async Task<int> DeleteServisUrl()
    {
        var list = await _connection.Table<Settings>().Where(x => x.SetName == "ServiceUrl").ToListAsync();
        var result = 0;
        foreach (var item in list)
        {
            // The result keeps only the count from the last delete. If three rows match, it is 1,
            // not 3, and it stays 0 when nothing matched.
            result = await _connection.DeleteAsync(item);
        }
        return result;
    }
    public Task<int> UpdateSet(int id, string settingName, string settingValue, string specialCode, int group)
    {
        // Every column of the row is overwritten from the arguments, so values that should not
        // change must be passed again.
        return _connection.UpdateAsync(new Settings { Id = id, SetValue = settingValue, SpecialValue = specialCode, SetName = settingName, Group = group });
    }
    public Task<int> InsertShortMenu(string title, string param, string bgImageSource, int orderNo)
    {
        return _connection.InsertAsync(new MainMenu { Title = title, OrderNo = orderNo, Param = param, BgImageSource = bgImageSource });
    }
    public Task<int> UpdateSortMenu(int id, int orderNo, string title, string param, string bgImageSource)
    {
        return _connection.UpdateAsync(new MainMenu { Title = title, OrderNo = orderNo, Id = id, Param = param, BgImageSource = bgImageSource });
    }
    public Task<MainMenu> GetMainMenu(int orderNo)
    {
        return _connection.Table<MainMenu>().FirstOrDefaultAsync(x => x.OrderNo == orderNo);
    }
    public Task<List<MainMenu>> GetAllMenu()
    {
        // Only shortcuts with OrderNo of 6 or less are returned, so order 6 is included and 7 is
        // left out.
        return _connection.Table<MainMenu>().Where(x => x.OrderNo <= 6).ToListAsync();
    }
    public Task<int> DeleteShortMenu()
    {
        return _connection.DeleteAllAsync<MainMenu>();
    }
}
