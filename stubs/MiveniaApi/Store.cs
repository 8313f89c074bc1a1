using System.Text.Json;

namespace MiveniaApi
{
    /// <summary>The stand-in's data: what seed.json holds, changed in memory by the routes.</summary>
    public class Store
    {
        public List<User> Users { get; set; } = new();
        public List<TaskLine> Tasks { get; set; } = new();

        public static Store Load(string path)
        {
            var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
            return store;
        }
    }

    public class User
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string UserCode { get; set; }
        public string EmployeeId { get; set; }
    }

    /// <summary>A sample (numune) or production-order task assigned to a user.</summary>
    public class TaskLine
    {
        public int LineId { get; set; }
        public int UserId { get; set; }
        public bool Sample { get; set; }
        public string SampleCode { get; set; }
        public string SampleName { get; set; }
        public string TaskName { get; set; }
        public string AccountName { get; set; }
        public string OrderNo { get; set; }
        public string Image { get; set; } = "";
        public DateTime PlannedDate { get; set; }
        public DateTime PlannedEndDate { get; set; }
        public DateTime ActualDate { get; set; } = NotStarted;
        public DateTime ActualEndDate { get; set; } = NotStarted;
        public int Status { get; set; }
        public bool Finished { get; set; }

        public static readonly DateTime NotStarted = new DateTime(1900, 1, 1);
    }
}
