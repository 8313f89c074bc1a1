namespace MiveniaApi
{
    public static partial class Routes
    {
        public static void Map(WebApplication app, Store store)
        {
            MapUsers(app, store);
        }

        static void MapUsers(WebApplication app, Store s)
        {
            app.MapGet("api/User/Login", (string username, string pass) =>
            {
                lock (s)
                {
                    var user = s.Users.FirstOrDefault(u => string.Equals(u.UserName, username, StringComparison.OrdinalIgnoreCase) && u.Password == pass);
                    return user == null
                        ? Envelope.Fail("Kullanıcı adı veya şifre hatalı")
                        : Envelope.Ok(new { user.UserId, user.UserName, user.UserCode, user.EmployeeId });
                }
            });

            app.MapGet("api/Sample/List", (int userId, bool type) =>
            {
                lock (s) return Envelope.Ok(s.Tasks.Where(t => t.UserId == userId && t.Sample == type && !t.Finished).ToList());
            });
        }
    }
}
