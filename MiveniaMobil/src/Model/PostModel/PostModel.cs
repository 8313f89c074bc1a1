using Mivenia.Mobil.Model.Data;
using System;
using System.Collections.Generic;

namespace Mivenia.Mobil.Model.PostModel
{
    /// <summary>
    /// New customer account posted from the device; the column comments give the server types the
    /// values must fit.
    /// </summary>
    public class AddAccount
    {
        public string AccountCode { get; set; } // nvarchar(30)
        public string AccountName { get; set; } // nvarchar(50)
        /// <summary>
        /// Byte, matching a tinyint column, so only 0 to 255 fit.
        /// </summary>
        public byte AccountType { get; set; } // tinyint
        public int GroupId { get; set; } // int
        public byte IsIndival { get; set; } // tinyint
        public string TaxNo { get; set; } // nvarchar(50)
        public int TaxOfficeId { get; set; } // int
        public string IdentityNo { get; set; } // nvarchar(50)
        public string TelNo { get; set; } // nvarchar(30)
        public string Email { get; set; } // nvarchar(128)
        public string Adress1 { get; set; } // nvarchar(300)
        public string Adress2 { get; set; } // nvarchar(300)
        public int CityId { get; set; } // int
        public int DistrincId { get; set; } // int
        public int UserId { get; set; } // int
        /// <summary>
        /// Business card photo sent as raw bytes.
        /// </summary>
        public byte[] BusinessCard { get; set; } // image
    }

    /// <summary>
    /// Sample card (kartela) order line; HeaderId is int here although the column is bigint, so ids
    /// above int.MaxValue cannot be sent. The property name DocumnentNo must stay as spelled, since
    /// the serialized field name follows it. HeaderId is 0 for the first line of a new order;
    /// the backend returns the header id in reply and later lines carry it.
    /// </summary>
    public class AddKartelaOrder
    {
        public int HeaderId { get; set; } // bigint
        public int CompanyId { get; set; } // int
        public string AccCode { get; set; } // nvarchar(30)
        public int WarehouseCode { get; set; } // int
        public string DocumnentNo { get; set; } // nvarchar(30)
        /// <summary>
        /// 1-based position of the line within the order, counted on the device.
        /// </summary>
        public int ItemOrderNo { get; set; } // int
        public int InventoryId { get; set; } // int
        public int UnitId { get; set; } // int
        public decimal Qty { get; set; } // decimal
        /// <summary>
        /// The fabric measurements FPus through FWidth are decimals parsed from the string
        /// fields of OrderKartelaResult, and are 0 when the source string was empty.
        /// </summary>
        public decimal FWidth { get; set; } // decimal
        public decimal FWeight { get; set; } // decimal
        public decimal FRawWidth { get; set; } // decimal
        public decimal FRawWeight { get; set; } // decimal
        public decimal FPus { get; set; } // decimal
        public decimal FFine { get; set; } // decimal
        public string FComposition { get; set; } // nvarchar(256)
        public string SpecialCode { get; set; } // nvarchar(256)
        public int UserId { get; set; } // int
        public string Desc { get; set; } // nvarchar(128)
        public string LineDesc { get; set; } // nvarchar(128)
    }

    /// <summary>
    /// Photo added to an order header.
    /// </summary>
    public class OrderAttachment
    {
        public int HeaderId { get; set; } // bigint
        public int UserId { get; set; } // int
        public byte[] Photo { get; set; } // image
        public string Description { get; set; }
    }

    /// <summary>
    /// One order line; OrderLineVariantPosts starts empty so a line without variants sends an empty
    /// list.
    /// </summary>
    public class OrderLinePost
    {
        public int ItemRecId { get; set; } // bigint
        public string Barcode { get; set; } // nvarchar(30)
        public string ItemCode { get; set; } // nvarchar(50)
        public decimal Price { get; set; } // decimal
        public decimal Qty { get; set; } // decimal
        public string LineDesc { get; set; } // nvarchar(512)
        public int ItemOrderNo { get; set; } // int
        public List<OrderLineVariantPost> OrderLineVariantPosts { get; set; } = new List<OrderLineVariantPost>();
    }
    public class OrderLineVariantPost
    {
        public int VariantId { get; set; } // int
        public string VariantCard1Code { get; set; } // nvarchar(30)
        public string VariantCard2Code { get; set; } // nvarchar(30)
        public decimal Qty { get; set; } // decimal
    }

    public class OrderNote
    {
        public int HeaderId { get; set; } // bigint
        public int UserId { get; set; } // int
        public string Note { get; set; } // nvarchar(512)
    }

    /// <summary>
    /// Order header posted with exactly one line in OrderLinePost, created up front so it is never
    /// null.
    /// </summary>
    public class OrderPost
    {
        public int HeaderRecId { get; set; } // bigint
        public string OrderNumber { get; set; } // nvarchar(20)
        public int CurrentId { get; set; } // int
        public int AdressId { get; set; } // int
        public int ShipmentCurrentId { get; set; } // int
        public int ShipmentAdressId { get; set; } // int
        /// <summary>
        /// Int on the device while the column is tinyint, so only 0 to 255 will be stored.
        /// </summary>
        public int WarehouseId { get; set; } // tinyint
        public int ForexId { get; set; } // int
        public decimal ForexRate { get; set; } // decimal
        public string OrderHeaderDesc { get; set; } // nvarchar(256)
        public int UserId { get; set; } // int
        public int ProjectId { get; set; } // int
        public int EmployeeId { get; set; } // int

        public OrderLinePost OrderLinePost { get; set; } = new OrderLinePost();
    }

    /// <summary>
    /// Filter sent to the sales-person report service; also carries the same values to the detail
    /// page.
    /// </summary>
    public class RprSalesPersonFilter
    {
        public int UserId { get; set; } // int
        public int ProjectId { get; set; } // int
        public int ForexId { get; set; } // int
        /// <summary>
        /// Report date range; the columns are dates, so any time of day is not kept.
        /// </summary>
        public DateTime StarDate { get; set; } // date
        public DateTime EndDate { get; set; } // date
    }

    /// <summary>
    /// Work order picked for a receipt, with the quantity taken from it.
    /// </summary>
    public class SelectWorkOrder
    {
        public int RecId { get; set; } // bigint
        public decimal NewQty { get; set; } // decimal
    }

    /// <summary>
    /// One counted serial during a stock count.
    /// </summary>
    public class SerialCountPost
    {
        public int HeaderId { get; set; } // bigint
        public int UserId { get; set; } // int
        public int SerialId { get; set; } // int
        /// <summary>
        /// The column holds 32 characters while serial codes elsewhere allow 256, so longer codes
        /// do not fit.
        /// </summary>
        public string SerialCode{ get; set; } // nvarchar(32)
        public decimal Qty { get; set; } // decimal
        public int UnitId { get; set; } // int
        public string UnitName { get; set; } // nvarchar(50)
    }

    /// <summary>
    /// Posts a 134 receipt line together with the work orders it covers; strings start empty so
    /// they are never sent as null.
    /// </summary>
    public class _134ImriPost
    {
        public int lineId { get; set; }
        public int headerId { get; set; }
        public int PackegedQty { get; set; }
        public string DocumnetNo { get; set; } = "";
        public decimal Qty { get; set; }
        public int WarehouseId { get; set; }
        public int WarehouseLocationId { get; set; }
        public string AccessCode { get; set; } = "";
        public string AccCode { get; set; }
        public int ItemOrderNo { get; set; }
        public int UserId { get; set; }
        public short SubType { get; set; }
        public List<SelectWorkOrder> SelectWorkOrder { get; set; } = new List<SelectWorkOrder>();
    }

    /// <summary>
    /// Same as the 134 post plus party number and line text, for 140 receipts.
    /// </summary>
    public class _140ImrPost
    {
        public int lineId { get; set; }
        public int headerId { get; set; }
        public int PackegedQty { get; set; }
        public string DocumnetNo { get; set; } = "";
        public decimal Qty { get; set; }
        public int WarehouseId { get; set; }
        public int WarehouseLocationId { get; set; }
        public string AccessCode { get; set; } = "";
        public string PartyNo { get; set; } = "";
        public string LineExplantion { get; set; } = "";
        public string AccCode { get; set; }
        public int ItemOrderNo { get; set; }
        public int UserId { get; set; }
        public List<SelectWorkOrder> SelectWorkOrder { get; set; } = new List<SelectWorkOrder>();
    }

    /// <summary>
    /// Changes the quantity of an existing 140 line; PackegedQty is decimal here but int in the
    /// post types.
    /// </summary>
    public class _140ImrPut
    {
        public int lineId { get; set; }
        public decimal Qty { get; set; }
        public decimal PackegedQty { get; set; }
    }
}
