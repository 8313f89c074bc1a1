/*
 * Reply shapes for the mobile client: plain data records, each paired with an envelope class that
 * wraps one record, a list, a string, a bool or a list of dictionaries. Each class whose
 * constructor takes isSuccess exposes the same five properties, IsSuccess, Message, ErrorMessage,
 * Data and TotalCount. Its constructor copies every argument into them unchanged, with no null
 * check and no validation. TotalCount is 0 whenever the caller leaves out the last argument.
 * Records that declare defaults ("" strings, empty lists) have no null text or collections when
 * first created; the rest start with null strings and zero numbers.
 */
using System.Collections.Generic;

namespace Mivenia.Mobil.Model
{
    /// <summary>
    /// Describes one serial-coded item: its inventory and unit ids and names, its quantity, the
    /// in-warehouse and out-warehouse ids with their names, one incoming location, and any number
    /// of outgoing shelf locations in Shelfs. RecId is long here, while most other records in this
    /// file use int ids.
    /// </summary>
    public class SerialProductInfoWithSelf
    {
        public long RecId { get; set; } // bigint
        public int SerialId { get; set; } // int
        public string ReciptNumber { get; set; } // nvarchar(16)
        public string SerialCode { get; set; } // nvarchar(256)
        public string PartyNo { get; set; } // nvarchar(64)
        public string InventoryCode { get; set; } // nvarchar(50)
        public string InventoryName { get; set; } // nvarchar(50)
        public int InventoryId { get; set; } // int
        public int InventoryItemId { get; set; } // int
        public int UnitId { get; set; } // int
        public int TaxCode { get; set; } // int
        public string ColorName { get; set; }
        public decimal Qty { get; set; } // decimal
        public string UnitName { get; set; } // nvarchar(128)
        public int InWarhouse { get; set; } // int
        public int OutWarehouse { get; set; } // int
        public string OutWarehouseName { get; set; } // nvarchar(50)
        public string InWarehouseName { get; set; } // nvarchar(50)
        public int InWarehouseLocation { get; set; } // int
        public string InWarehouseLocationName { get; set; } // nvarchar(50)
        /// <summary>
        /// Starts as an empty list, so callers can iterate it or add to it without a null check
        /// unless something later assigns null. Each entry gives one out-location id and its name.
        /// </summary>
        public List<SerialProductShelf> Shelfs { get; set; } = new List<SerialProductShelf>();
    }

    /// <summary>
    /// Envelope for a single SerialProductInfoWithSelf. The constructor stores Data as given, so a
    /// failed reply can carry null, and TotalCount stays 0 unless it is passed.
    /// </summary>
    public class SerialProductInfoWithSelfResult
    {
        public SerialProductInfoWithSelfResult(bool isSuccess, string message, string errorMessage, SerialProductInfoWithSelf data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public SerialProductInfoWithSelf Data { get; set; }
        public int TotalCount { get; set; }
    }
    /// <summary>
    /// One outgoing warehouse location, as an id and a name, held in
    /// SerialProductInfoWithSelf.Shelfs.
    /// </summary>
    public class SerialProductShelf
    {
        public int OutWarehouseLocation { get; set; } // int
        public string OutWarehouseLocationName { get; set; } // nvarchar(50)
    }

    /// <summary>
    /// Envelope whose payload is a single string in Data. The class name is lowercase and must be
    /// written that way wherever it is used.
    /// </summary>
    public class stringResult
    {
        /// <summary>
        /// Arguments are stored as given. For example, stringResult(false, null, "err", null) gives
        /// IsSuccess false, Data null and TotalCount 0.
        /// </summary>
        public stringResult(bool isSuccess, string message, string errorMessage, string data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public string Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Id and display name of one tax office. Neither property has a default, so TaxOfficeName is
    /// null until it is set.
    /// </summary>
    public class TaxOffice
    {
        public int RecId { get; set; }
        public string TaxOfficeName { get; set; }
    }

    /// <summary>
    /// List envelope for tax offices. TotalCount is never derived from Data. If a caller passes 5
    /// offices and omits totalCount, Data.Count is 5 but TotalCount is 0.
    /// </summary>
    public class TaxOfficeListResult
    {
        public TaxOfficeListResult(bool isSuccess, string message, string errorMessage, List<TaxOffice> data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public List<TaxOffice> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Warehouse identity carried as an int id, a code and a name.
    /// </summary>
    public class Warehouse
    {
        /// <summary>
        /// Declaring this constructor removes the implicit parameterless one, so every Warehouse
        /// must be built with all three values.
        /// </summary>
        public Warehouse(int recId, string code, string name)
        {
            RecId = recId;
            Code = code;
            Name = name;
        }

        public int RecId { get; set; }
        /// <summary>
        /// Field initializers run before the constructor body, and the only constructor always
        /// assigns Code and Name. These "" defaults are therefore always replaced, and passing null
        /// for code or name leaves that property null.
        /// </summary>
        public string Code { get; set; } = "";
        public string Name { get; set; } = "";
    }

    /// <summary>
    /// List envelope for Warehouse records. As in the other envelopes, Data and TotalCount are
    /// independent of each other.
    /// </summary>
    public class WarehouseListResult
    {
        public WarehouseListResult(bool isSuccess, string message, string errorMessage, List<Warehouse> data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public List<Warehouse> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// One location record. RecId identifies it, WarehouseCodeIdx holds an int alongside it, and
    /// LocationCode and Exlaption hold its text. Its strings have no defaults and stay null until
    /// set.
    /// </summary>
    public class WarehouseLocation
    {
        public int RecId { get; set; }
        public int WarehouseCodeIdx { get; set; }
        public string LocationCode { get; set; }
        public string Exlaption { get; set; }
    }

    /// <summary>
    /// List envelope for WarehouseLocation records, with the same five properties and the same
    /// constructor behavior as the others.
    /// </summary>
    public class WarehouseLocationResult
    {
        public WarehouseLocationResult(bool isSuccess, string message, string errorMessage, List<WarehouseLocation> data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public List<WarehouseLocation> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Qty and NewQty are separate decimals and nothing here relates them. RecId and NewQty have
    /// the same names and types as the two properties of SelectWorkOrder, which is the item type of
    /// the lists that _134ImriPost and _140ImrPost hold.
    /// </summary>
    public class WorkOrder
    {
        public int RecId { get; set; }
        public string OrderNo { get; set; }
        public int InventoryId { get; set; }
        public string ModelName { get; set; }
        public string Variant1 { get; set; }
        public string Variant2 { get; set; }
        public string Variant1Name { get; set; }
        public decimal Qty { get; set; }
        public decimal NewQty { get; set; }
    }

    /// <summary>
    /// List envelope for WorkOrder records. Data may be null or empty whatever IsSuccess says,
    /// because the constructor does not check them against each other.
    /// </summary>
    public class WorkOrderListResult
    {
        public WorkOrderListResult(bool isSuccess, string message, string errorMessage, List<WorkOrder> data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public List<WorkOrder> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Has the same fifteen properties and the same defaults as _140Imr. Its five strings start as
    /// "" and every numeric property starts at 0, so an unfilled record reads as empty text and
    /// zero quantities, not null.
    /// </summary>
    public class _134Imri
    {
        public int RecId { get; set; }
        public int RndId { get; set; }
        public int InvertoryId { get; set; }
        public string ItemCode { get; set; } = "";
        public string ItemDesc { get; set; } = "";
        public int ReceiptType { get; set; }
        public int VariantId { get; set; }
        public string ColorName { get; set; } = "";
        public string UnitName { get; set; } = "";
        public decimal WeightQty { get; set; }
        public decimal DyeWidth { get; set; }
        public decimal KiloQty { get; set; }
        public int TopQty { get; set; }
        public string PartyNo { get; set; } = "";
        public decimal OldQty { get; set; }
    }

    /// <summary>
    /// Envelope for one _134Imri. TotalCount stays 0 unless it is passed explicitly.
    /// </summary>
    public class _134ImriResult
    {
        public _134ImriResult(bool isSuccess, string message, string errorMessage, _134Imri data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public _134Imri Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Insert reply whose Data is a _134Result carrying the new record's id and receipt number.
    /// </summary>
    public class _134InsertResult
    {
        public _134InsertResult(bool isSuccess, string message, string errorMessage, _134Result data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public _134Result Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Its only constructor takes both values, so any code that creates one must supply a recId and
    /// a receiptNumber. Unlike _140Result, it has no line ids.
    /// </summary>
    public class _134Result
    {
        public _134Result(int recId, string receiptNumber)
        {
            RecId = recId;
            ReceiptNumber = receiptNumber;
        }

        public int RecId { get; set; }
        public string ReceiptNumber { get; set; }
    }

    /// <summary>
    /// SubType is int here, but _134ImriPost.SubType is short. Copying one into the other needs an
    /// explicit cast, and only values from -32768 to 32767 fit.
    /// </summary>
    public class _134SubType
    {
        public int SubType { get; set; }
        public string SubTypeName { get; set; }
        public int GrossNet { get; set; }
    }

    /// <summary>
    /// List envelope for _134SubType entries.
    /// </summary>
    public class _134SubTypeListResult
    {
        public _134SubTypeListResult(bool isSuccess, string message, string errorMessage, List<_134SubType> data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public List<_134SubType> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Holds a serial code and a decimal quantity, and is carried as Data by _140DeleteR.
    /// </summary>
    public class _140Delete
    {
        public string SerialCode { get; set; }
        public decimal Qty { get; set; }
    }

    /// <summary>
    /// Has the same five-property envelope shape as the Result classes, carrying one _140Delete.
    /// </summary>
    public class _140DeleteR
    {
        public _140DeleteR(bool isSuccess, string message, string errorMessage, _140Delete data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public _140Delete Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Has the same properties and defaults as _134Imri, so the notes there on "" strings and zero
    /// numbers hold here too.
    /// </summary>
    public class _140Imr
    {
        public int RecId { get; set; }
        public int RndId { get; set; }
        public int InvertoryId { get; set; }
        public string ItemCode { get; set; } = "";
        public string ItemDesc { get; set; } = "";
        public int ReceiptType { get; set; }
        public int VariantId { get; set; }
        public string ColorName { get; set; } = "";
        public string UnitName { get; set; } = "";
        public decimal WeightQty { get; set; }
        public decimal DyeWidth { get; set; }
        public decimal KiloQty { get; set; }
        public int TopQty { get; set; }
        public string PartyNo { get; set; } = "";
        public decimal OldQty { get; set; }
    }

    /// <summary>
    /// List envelope for _140Imr records.
    /// </summary>
    public class _140ImrListResult
    {
        public _140ImrListResult(bool isSuccess, string message, string errorMessage, List<_140Imr> data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public List<_140Imr> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Envelope for a single _140Imr record.
    /// </summary>
    public class _140ImrResult
    {
        public _140ImrResult(bool isSuccess, string message, string errorMessage, _140Imr data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public _140Imr Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Data is a bool held separately from IsSuccess. The constructor accepts any combination, for
    /// example isSuccess true with data false, without checking them against each other.
    /// </summary>
    public class _140ImrUpdateResult
    {
        public _140ImrUpdateResult(bool isSuccess, string message, string errorMessage, bool data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public bool Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Insert reply whose Data is a _140Result.
    /// </summary>
    public class _140InsertResult
    {
        public _140InsertResult(bool isSuccess, string message, string errorMessage, _140Result data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public _140Result Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Its only constructor sets RecId and ReceiptNumber. LineId and TransLineId stay 0 until they
    /// are assigned after construction, so new _140Result(7, "R1") has RecId 7, LineId 0 and
    /// TransLineId 0.
    /// </summary>
    public class _140Result
    {
        public _140Result(int recId, string receiptNumber)
        {
            RecId = recId;
            ReceiptNumber = receiptNumber;
        }

        public int RecId { get; set; }
        public string ReceiptNumber { get; set; }
        public int LineId { get; set; }
        public int TransLineId { get; set; }
    }

    /// <summary>
    /// LineId and SerialId are long here. Copying them into int fields such as
    /// SerialCountPost.SerialId or _140ImrPut.lineId needs an explicit cast.
    /// </summary>
    public class _140SerialList
    {
        public long LineId { get; set; }
        public long SerialId { get; set; }
        public string SerialCode { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string ColorCode { get; set; }
        public string ColorName { get; set; }
        public decimal Qty { get; set; }
    }

    /// <summary>
    /// List envelope for _140SerialList rows.
    /// </summary>
    public class _140SerialListResult
    {
        public _140SerialListResult(bool isSuccess, string message, string errorMessage, List<_140SerialList> data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public List<_140SerialList> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// One row of a serial receipt list: the header and line ids as ints, item and variant names,
    /// and names for the out-warehouse, the out location and the in location. There is no
    /// in-warehouse name.
    /// </summary>
    public class _200SerialReceiptList
    {
        public int HeaderRecId { get; set; }
        public int LineId { get; set; }
        public string InventroyCode { get; set; }
        public string SerialCode { get; set; }
        public string InventoryName { get; set; }
        public string Variant1Name { get; set; }
        public string WarehouseOutName { get; set; }
        public string WarehouseLocationOutName { get; set; }
        public string WarehouseLocationInName { get; set; }
    }

    /// <summary>
    /// List envelope for _200SerialReceiptList rows.
    /// </summary>
    public class _200SerialReceiptListResult
    {
        public _200SerialReceiptListResult(bool isSuccess, string message, string errorMessage, List<_200SerialReceiptList> data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public List<_200SerialReceiptList> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Data is a list of maps from string keys to decimal values, so each item can carry any number
    /// of named numbers, such as {"A": 12.5}. Reading a key that is absent with the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public class _DictionaryListResult
    {
        public _DictionaryListResult(bool isSuccess, string message, string errorMessage, List<Dictionary<string, decimal>> data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            ErrorMessage = errorMessage;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public List<Dictionary<string, decimal>> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Declares no properties and only an empty constructor, so an instance carries no data.
    /// </summary>
    public class _DictionaryResult
    {
        public _DictionaryResult()
        {
        }
    }
}
