// Part of the back-end stand-in (stubs/MiveniaApi): the in-memory store loaded from seed.json.
using System.Text.Json;

namespace MiveniaApi
{
    /// <summary>The stand-in's data: what seed.json holds, changed in memory by the routes.</summary>
    public class Store
    {
        public Flags Settings { get; set; } = new();
        public List<User> Users { get; set; } = new();
        public List<Named> SalesEmployees { get; set; } = new();
        public List<TaskLine> Tasks { get; set; } = new();
        public List<Warehouse> Warehouses { get; set; } = new();
        public List<Shelf> Shelves { get; set; } = new();
        public List<Account> Accounts { get; set; } = new();
        public List<Address> Addresses { get; set; } = new();
        public List<Named> Cities { get; set; } = new();
        public List<District> Districts { get; set; } = new();
        public List<Named> TaxOffices { get; set; } = new();
        public List<Named> AccountGroups { get; set; } = new();
        public List<Item> Items { get; set; } = new();
        public List<Variant> Variants { get; set; } = new();
        public List<Price> Prices { get; set; } = new();
        public List<Lot> Lots { get; set; } = new();
        public List<Serial> Serials { get; set; } = new();
        public List<WorkOrder> WorkOrders { get; set; } = new();
        public List<Named> SubTypes { get; set; } = new();
        public List<Count> Counts { get; set; } = new();
        public List<Forex> Forexes { get; set; } = new();
        public List<Named> Projects { get; set; } = new();
        public List<Slip> Slips { get; set; } = new();
        public List<Order> Orders { get; set; } = new();
        public int LastId { get; set; } = 1000;

        public int NextId() => ++LastId;

        /// <summary>The last number given to each kind of slip or order.</summary>
        public Dictionary<string, int> Numbers { get; set; } = new();

        /// <summary>The next slip or order number of a kind, such as 140-000001.</summary>
        public string NextNumber(string kind)
        {
            Numbers.TryGetValue(kind, out var last);
            Numbers[kind] = ++last;
            return $"{kind}-{last:000000}";
        }

        public static Store Load(string path) => JsonSerializer.Deserialize<Store>(File.ReadAllText(path));

        public Item Item(int id) => Items.FirstOrDefault(i => i.RecId == id);
        public Shelf Shelf(int id) => Shelves.FirstOrDefault(s => s.RecId == id);
        public Warehouse Warehouse(int id) => Warehouses.FirstOrDefault(w => w.RecId == id);
        public Account Account(int id) => Accounts.FirstOrDefault(a => a.RecId == id);
    }

    public class Flags
    {
        public bool ShelfControl { get; set; }
        public bool ProjectControl { get; set; }
        public bool SalesControl { get; set; }
        public bool NumericKeyboard { get; set; }
        public bool BarcodeText { get; set; }
    }

    public class Named
    {
        public int RecId { get; set; }
        public string Name { get; set; }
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

    public class Warehouse
    {
        public int RecId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public class Shelf
    {
        public int RecId { get; set; }
        public int WarehouseId { get; set; }
        public string LocationCode { get; set; }
        public string Exlaption { get; set; }
    }

    public class Account
    {
        public int RecId { get; set; }
        public string AccCode { get; set; }
        public string AccDesc { get; set; }
        public string ForexId { get; set; } = "";
        public string InvoiceDist { get; set; }
        public string InvoiceCity { get; set; }
        public int IsIndival { get; set; }
        public string TaxNo { get; set; }
        public int TaxOfficeId { get; set; }
        public string IdentityNo { get; set; }
        public string TelNo { get; set; }
        public string Email { get; set; }
        public int CreatedBy { get; set; }
        public byte[] BusinessCard { get; set; }
    }

    public class Address
    {
        public int RecId { get; set; }
        public int AccountId { get; set; }
        public string AdressCode { get; set; }
        public string Adress1 { get; set; }
        public string Adress2 { get; set; }
        public int CityId { get; set; }
        public int DistrictId { get; set; }
    }

    public class District
    {
        public int RecId { get; set; }
        public int CityId { get; set; }
        public string Name { get; set; }
    }

    public class Item
    {
        public int RecId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Barcode { get; set; }
        /// <summary>FABRIC, TRIM or YARN.</summary>
        public string MaterialKind { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        public decimal Vat { get; set; }
        public decimal Price { get; set; }
        public decimal PsfPrice { get; set; }
        public int PackageQty { get; set; }
        public bool StockControl { get; set; }
        public bool ChangePrice { get; set; }
        public decimal Stock { get; set; }
        public string Image { get; set; }
        public string FComposition { get; set; }
        public string FPus { get; set; }
        public string FFine { get; set; }
        public string FRawWeight { get; set; }
        public string FRawWidth { get; set; }
        public string FWeight { get; set; }
        public string FWidth { get; set; }
        public string SpecialCode { get; set; }
    }

    public class Variant
    {
        public int VariantRecId { get; set; }
        public int ItemId { get; set; }
        public string Barcode { get; set; }
        public string VariantCard1Code { get; set; }
        public string VariantCard2Code { get; set; }
        public string Item1Code { get; set; }
        public string Item1Name { get; set; }
        public string Item2Code { get; set; }
        public string Item2Name { get; set; }
        public decimal InLotQty { get; set; }
    }

    public class Price
    {
        public int AccountId { get; set; }
        public int ItemId { get; set; }
        public decimal Amount { get; set; }
    }

    /// <summary>A lot or roll received into a warehouse; its label barcode is IMRI{RecId}.</summary>
    public class Lot
    {
        public int RecId { get; set; }
        public int ItemId { get; set; }
        public int WarehouseId { get; set; }
        public string ColorName { get; set; }
        public string PartyNo { get; set; }
        public decimal WeightQty { get; set; }
        public decimal DyeWidth { get; set; }
        public decimal OldQty { get; set; }
        public decimal KiloQty { get; set; }
        public int TopQty { get; set; }
    }

    public class Serial
    {
        public int SerialId { get; set; }
        public string SerialCode { get; set; }
        public int ItemId { get; set; }
        public string ColorCode { get; set; }
        public string ColorName { get; set; }
        public string PartyNo { get; set; }
        public decimal ReceivedQty { get; set; }
        public decimal Qty { get; set; }
        public int WarehouseId { get; set; }
        public int ShelfId { get; set; }
    }

    public class WorkOrder
    {
        public int RecId { get; set; }
        public string OrderNo { get; set; }
        public string ModelName { get; set; }
        public int ItemId { get; set; }
        public string Variant1 { get; set; }
        public string Variant1Name { get; set; }
        public string Variant2 { get; set; }
        public decimal Qty { get; set; }
    }

    /// <summary>A stock count opened in the back office, and what each user counted.</summary>
    public class Count
    {
        public int Id { get; set; }
        public string CountNo { get; set; }
        public string WarehouseCode { get; set; }
        public bool Active { get; set; }
        public List<CountLine> Details { get; set; } = new();
    }

    public class CountLine
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int SerialId { get; set; }
        public string SerialCode { get; set; }
        public decimal Qty { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
    }

    public class Forex
    {
        public int RecId { get; set; }
        public string Name { get; set; }
        public decimal Rate { get; set; }
    }

    /// <summary>A warehouse slip: 140 and 134 by lot, 140S by serial, 200 shelf moves.</summary>
    public class Slip
    {
        public int RecId { get; set; }
        public string Kind { get; set; }
        public string ReceiptNumber { get; set; }
        public int WarehouseId { get; set; }
        public string AccCode { get; set; }
        public string DocumnetNo { get; set; }
        public string AccessCode { get; set; }
        public int SubType { get; set; }
        public int UserId { get; set; }
        public bool Completed { get; set; }
        public List<SlipLine> Lines { get; set; } = new();
    }

    public class SlipLine
    {
        public int LineId { get; set; }
        public int TransLineId { get; set; }
        public int LotId { get; set; }
        public int SerialId { get; set; }
        public int ItemId { get; set; }
        public decimal Qty { get; set; }
        public int Rolls { get; set; }
        public int ShelfId { get; set; }
        public int ToShelfId { get; set; }
        public string PartyNo { get; set; }
        public int ItemOrderNo { get; set; }
        public Dictionary<int, decimal> WorkOrders { get; set; } = new();
    }

    /// <summary>A swatch-card (90) or customer (136) order with its lines, notes and photos.</summary>
    public class Order
    {
        public int RecId { get; set; }
        public string Kind { get; set; }
        public string OrderNumber { get; set; }
        public bool Completed { get; set; }
        public DateTime Date { get; set; }
        public int AccountId { get; set; }
        public string AccCode { get; set; }
        public int AdressId { get; set; }
        public int ShipmentAccountId { get; set; }
        public int ShipmentAdressId { get; set; }
        public int WarehouseId { get; set; }
        public int ForexId { get; set; }
        public decimal ForexRate { get; set; }
        public int ProjectId { get; set; }
        public int EmployeeId { get; set; }
        public int UserId { get; set; }
        public string DocNo { get; set; }
        public string Desc { get; set; }
        public List<OrderLine> Lines { get; set; } = new();
        public List<OrderNoteLine> Notes { get; set; } = new();
        public List<byte[]> Photos { get; set; } = new();
    }

    public class OrderLine
    {
        public int LineId { get; set; }
        public int ItemId { get; set; }
        public decimal Qty { get; set; }
        public decimal Price { get; set; }
        public string LineDesc { get; set; }
        public int ItemOrderNo { get; set; }
        public List<OrderVariantLine> Variants { get; set; } = new();
    }

    public class OrderVariantLine
    {
        public int LineVariantId { get; set; }
        public int VariantId { get; set; }
        public decimal Qty { get; set; }
    }

    public class OrderNoteLine
    {
        public int HeaderId { get; set; }
        public int UserId { get; set; }
        public string Note { get; set; }
    }
}
