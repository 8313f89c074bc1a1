/*
 * Plain data shapes the mobile app works with: records for accounts, addresses, cities,
 * currencies, products with variants, orders, reports, samples and serial counts, plus one result
 * wrapper per record or list type. Each wrapper carries IsSuccess, Message, ErrorMessage, Data and
 * TotalCount, set through its only constructor and open to change through public setters. No class
 * holds logic or checks, so every rule about their values lives in the code that fills or reads
 * them. Money and quantities are decimal, which keeps sums such as 0.1 + 0.2 exact, and most ids
 * are int.
 */
using System;
using System.Collections.Generic;

namespace Mivenia.Mobil.Model
{
    /// <summary>
    /// An account address as an id and a code; an unfilled RecId stays 0 and AdressCode stays null,
    /// since no property has an initializer.
    /// </summary>
    public class AccountAdress
    {
        public int RecId { get; set; }
        public string AdressCode { get; set; }
    }

    /// <summary>
    /// Totals of one order after variant lines were added; nothing here ties GrandTotal to
    /// TotalPrice plus TaxTotal, so any sum among them is only what the filler put in.
    /// </summary>
    public class AddOrderVariant
    {
        public int OrderRecId { get; set; }
        public string OrderNumber { get; set; }
        public decimal TotalQty { get; set; }
        public decimal TotalPrice { get; set; }
        public decimal TaxTotal { get; set; }
        public decimal GrandTotal { get; set; }
    }

    /// <summary>
    /// Id and name pair for a city list; RecId 0 and a null CityName are what an unfilled entry
    /// reads as.
    /// </summary>
    public class City
    {
        public int RecId { get; set; }
        public string CityName { get; set; }
    }

    /// <summary>
    /// An account, where InvoiceDist and InvoiceCity are free text rather than ids of Distrinct or
    /// City. ForexId is a string here, while OrderComplate.ForexId and OrderWaitList.SelectForex
    /// are int, so moving a currency between them needs a conversion that can fail on non-numeric
    /// text.
    /// </summary>
    public class CurrAcc
    {
        public int RecId { get; set; }
        public string AccCode { get; set; }
        public string AccDesc { get; set; }
        public string InvoiceDist { get; set; }
        public string InvoiceCity { get; set; }
        public string ForexId { get; set; }
    }

    /// <summary>
    /// Id and name pair for a district list, shaped like City but with its own property names, so
    /// code cannot treat the two alike by name.
    /// </summary>
    public class Distrinct
    {
        public int RecId { get; set; }
        public string DistrinctName { get; set; }
    }

    /// <summary>
    /// Id and name pair for a currency list.
    /// </summary>
    public class Forex
    {
        public int RecId { get; set; }
        public string ForexName { get; set; }
    }

    /// <summary>
    /// One product with stock, price and variant data. Colors and Sizes are single strings, while
    /// per-variant detail sits in VariantList; the class keeps none of HasVariant, VariantList,
    /// ItemCount and OrderQty in step with the others.
    /// </summary>
    public class GetProduct
    {
        public int RecId { get; set; }
        public bool StockControl { get; set; }
        public string InventoryCode { get; set; }
        public string InventoryName { get; set; }
        public string Barcode { get; set; }
        /// <summary>
        /// Stock and StockControl are separate fields; nothing here stops an order quantity from
        /// going over Stock, whatever StockControl holds.
        /// </summary>
        public decimal Stock { get; set; }
        public string Colors { get; set; }
        public string Sizes { get; set; }
        public decimal Price { get; set; }
        public decimal OrderQty { get; set; }
        public decimal PsfPrice { get; set; }
        public string Images { get; set; }
        public bool HasVariant { get; set; }
        /// <summary>
        /// Null unless set, because the property has no initializer, so code must check it before
        /// looping even when HasVariant is true.
        /// </summary>
        public List<GetProductVariant> VariantList { get; set; }
        public int ItemCount { get; set; }
        public int PackageQty { get; set; }
        public bool ChangePrice { get; set; }
    }

    /// <summary>
    /// One variant of a product with two item code and name pairs and two card codes; InLotQty and
    /// Qty are decimal, so fractional amounts pass through unchanged.
    /// </summary>
    public class GetProductVariant
    {
        public int VariantRecId { get; set; }
        public string Item1Code { get; set; }
        public string Item1Name { get; set; }
        public string Item2Code { get; set; }
        public string Item2Name { get; set; }
        public string VariantCard1Code { get; set; }
        public string VariantCard2Code { get; set; }
        public decimal InLotQty { get; set; }
        public decimal Qty { get; set; }
    }

    /// <summary>
    /// The signed-in user; UserId is an int while EmployeeId is a string, so the two cannot be
    /// compared without conversion.
    /// </summary>
    public class LoginUser
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string UserCode { get; set; }
        public string EmployeeId { get; set; }
    }

    /// <summary>
    /// An order holding the same twelve values as OrderWaitList under other property names
    /// (AccountId against CurrAccId, WarehouseId against Warehouse, ForexId against SelectForex and
    /// so on) plus Dist, CityName and SubTotal. Copying between the two types must therefore go
    /// field by field; matching by name would miss most of them.
    /// </summary>
    public class OrderComplate
    {
        public int HeaderId { get; set; }
        public string OrderNumber { get; set; }
        public int AccountId { get; set; }
        public string AccountName { get; set; }
        public int AccountAdressId { get; set; }
        public int SubAccId { get; set; }
        public string SubAccountName { get; set; }
        public int SubAccountAdressId { get; set; }
        public int WarehouseId { get; set; }
        public int ForexId { get; set; }
        public decimal ForexRate { get; set; }
        public int ProjectId { get; set; }
        public string Dist { get; set; }
        public string CityName { get; set; }
        public decimal SubTotal { get; set; }
    }

    /// <summary>
    /// One order line whose color and size split sits in Lines; nothing ties Quantity to the sum of
    /// the lines' VQty, and Lines is null unless set.
    /// </summary>
    public class OrderDetail
    {
        public int LineRecId { get; set; }
        public string ItemCode { get; set; }
        public decimal Quantity { get; set; }
        public List<OrderDetailLine> Lines { get; set; }
    }

    /// <summary>
    /// One color and size share of an order line, with its own LineVariantId and a decimal VQty.
    /// </summary>
    public class OrderDetailLine
    {
        public int LineVariantId { get; set; }
        public string ColorName { get; set; }
        public string Size { get; set; }
        public decimal VQty { get; set; }
    }

    /// <summary>
    /// A flat order line: Color and Size sit on the row itself, where OrderDetail nests them in
    /// Lines, and Variant is a plain flag with no check against those two fields.
    /// </summary>
    public class OrderDetailLocal
    {
        public int RecId { get; set; }
        public bool Variant { get; set; }
        public string ItemCode { get; set; }
        public string Color { get; set; }
        public string Size { get; set; }
        public decimal Qty { get; set; }
    }

    /// <summary>
    /// One line of an order's kartela list, with code, description and decimal quantity.
    /// </summary>
    public class OrderKartelaDetail
    {
        public int LineId { get; set; }
        public string InventoryCode { get; set; }
        public string InventoryDesc { get; set; }
        public decimal Qty { get; set; }
    }

    /// <summary>
    /// Holds a single string, TinyUrl, and nothing else.
    /// </summary>
    public class OrderShare
    {
        public string TinyUrl { get; set; }
    }

    /// <summary>
    /// An order on the wait list, with account, sub-account, address, warehouse, currency and
    /// project as int ids and names only for the two accounts; SelectForexRate is decimal so a rate
    /// keeps its exact digits.
    /// </summary>
    public class OrderWaitList
    {
        public int HeaderId { get; set; }
        public string OrderNumber { get; set; }
        public int CurrAccId { get; set; }
        public string CurrAccName { get; set; }
        public int CurrAccAdress { get; set; }
        public int SubCurrAccId { get; set; }
        public string SubAccName { get; set; }
        public int SubCurrAccAdress { get; set; }
        public int Warehouse { get; set; }
        public int SelectForex { get; set; }
        public decimal SelectForexRate { get; set; }
        public int ProjectId { get; set; }
    }

    /// <summary>
    /// Id and name pair for a project list.
    /// </summary>
    public class ProjectItem
    {
        public int ProjectId { get; set; }
        public string ProjectName { get; set; }
    }

    /// <summary>
    /// One order row of a sales person report. OrderDate is a non-nullable DateTime, so a row
    /// without a date reads as DateTime.MinValue rather than null.
    /// </summary>
    public class RpSalesPersonDetail
    {
        public DateTime OrderDate { get; set; }
        public string OrderNo { get; set; }
        public string AccName { get; set; }
        public string ShippingName { get; set; }
        public string ProjectName { get; set; }
        public decimal SubTotal { get; set; }
        public decimal TaxTotal { get; set; }
        public decimal GrandTotal { get; set; }
    }

    /// <summary>
    /// Report totals whose tax field is TaxAmonut, not TaxTotal as in RpSalesPersonDetail, so
    /// copying between the two must name each property.
    /// </summary>
    public class RpSalesPersonHeader
    {
        public decimal SubTotal { get; set; }
        public decimal TaxAmonut { get; set; }
        public decimal GrandTotal { get; set; }
    }

    /// <summary>
    /// Id and name pair for a sales employee list.
    /// </summary>
    public class SalesEmployee
    {
        public int RecId { get; set; }
        public string FullName { get; set; }
    }

    /// <summary>
    /// One sample with order, task, account and image text. Status is a bare int with no values
    /// defined here, and all four dates are non-nullable, so a date not yet reached reads as
    /// DateTime.MinValue; code that shows them must test for that value itself.
    /// </summary>
    public class SampleList
    {
        public int LineId { get; set; }
        public string SampleCode { get; set; }
        public string SampleName { get; set; }
        public string OrderNo { get; set; }
        public string TaskName { get; set; }
        public string AccountName { get; set; }
        public string Image { get; set; }
        public int Status { get; set; }
        public DateTime PlannedDate { get; set; }
        public DateTime PlannedEndDate { get; set; }
        public DateTime ActualDate { get; set; }
        public DateTime ActualEndDate { get; set; }
    }

    /// <summary>
    /// One counted serial line. Its name field is InvertoryName, so copying by property name to or
    /// from SerialCountProductInfo or SerialProductInfo will not pair it with InventoryName.
    /// </summary>
    public class SerialCountDetail
    {
        public int Id { get; set; }
        public string SerialCode { get; set; }
        public string InventoryCode { get; set; }
        public string InvertoryName { get; set; }
        public decimal Qty { get; set; }
        public string UnitName { get; set; }
    }

    /// <summary>
    /// A count document as an id, a count number and a warehouse code.
    /// </summary>
    public class SerialCountHeader
    {
        public int Id { get; set; }
        public string CountNo { get; set; }
        public string WarehouseCode { get; set; }
    }

    /// <summary>
    /// A serial looked up for counting, with its unit given both as UnitId and UnitName; nothing
    /// here keeps the two in step.
    /// </summary>
    public class SerialCountProductInfo
    {
        public int SerialId { get; set; }
        public string SerialCode { get; set; }
        public string InventoryCode { get; set; }
        public string InventoryName { get; set; }
        public decimal Qty { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        public string ReciptNumber { get; set; }
    }

    /// <summary>
    /// A serial looked up with its receipt, party, item, color and the warehouse location it is in.
    /// RecId is a long, unlike the int ids elsewhere, so it cannot go into an int field without a
    /// cast that may overflow.
    /// </summary>
    public class SerialProductInfo
    {
        public long RecId { get; set; }
        public string ReciptNumber { get; set; }
        public int SerialId { get; set; }
        public string SerialCode { get; set; }
        public string PartyNo { get; set; }
        public int InventoryId { get; set; }
        public string InventoryCode { get; set; }
        public string InventoryName { get; set; }
        public string ColorName { get; set; }
        public decimal Qty { get; set; }
        public string UnitName { get; set; }
        public string WarehouseInName { get; set; }
        public int WarehouseInLocation { get; set; }
        public string WarehouseInLocationName { get; set; }
    }

    /// <summary>
    /// Sign-in reply; the service puts the reason of a refused sign-in into MessageDetail.
    /// </summary>
    public class LoginResult
    {
        /// <summary>
        /// The only constructor, so code must pass every value but totalCount, which is 0 when left
        /// out.
        /// </summary>
        public LoginResult(bool isSuccess, string message, string messageDetail, LoginUser data, int totalCount = 0)
        {
            IsSuccess = isSuccess;
            Message = message;
            MessageDetail = messageDetail;
            // ErrorMessage is filled from the same messageDetail argument, so code that reads
            // ErrorMessage, as it does on the other results, sees the refusal text; a later change
            // to either property leaves the other as it was.
            ErrorMessage = messageDetail;
            Data = data;
            TotalCount = totalCount;
        }

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string MessageDetail { get; set; }
        public string ErrorMessage { get; set; }
        public LoginUser Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of account addresses with the shared result fields. TotalCount is not taken from
    /// Data.Count: a call with three addresses and no totalCount gives TotalCount 0, and Data may
    /// be null or empty whatever IsSuccess holds.
    /// </summary>
    public class AccountAdressListResult
    {
        public AccountAdressListResult(bool isSuccess, string message, string errorMessage, List<AccountAdress> data, int totalCount = 0)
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
        public List<AccountAdress> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Carries one AddOrderVariant, not a list, so Data is null when the constructor gets null.
    /// </summary>
    public class AddOrderVariantResult
    {
        public AddOrderVariantResult(bool isSuccess, string message, string errorMessage, AddOrderVariant data, int totalCount = 0)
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
        public AddOrderVariant Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Data is a bool of its own, so a false Data with IsSuccess true is a different answer from
    /// IsSuccess false; readers must look at both.
    /// </summary>
    public class boolResult
    {
        public boolResult(bool isSuccess, string message, string errorMessage, bool data, int totalCount = 0)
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
    /// List of cities with the shared result fields; Data is whatever list the constructor got,
    /// null included.
    /// </summary>
    public class CityListResult
    {
        public CityListResult(bool isSuccess, string message, string errorMessage, List<City> data, int totalCount = 0)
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
        public List<City> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of accounts, where CurrAccResultSingle below carries one account with the same fields.
    /// </summary>
    public class CurrAccResult
    {
        public CurrAccResult(bool isSuccess, string message, string errorMessage, List<CurrAcc> data, int totalCount = 0)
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
        public List<CurrAcc> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// A single account; Data is null when the constructor gets null, even with IsSuccess true.
    /// </summary>
    public class CurrAccResultSingle
    {
        public CurrAccResultSingle(bool isSuccess, string message, string errorMessage, CurrAcc data, int totalCount = 0)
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
        public CurrAcc Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Data is a decimal value type, so it reads 0 rather than null when the caller passes 0, and a
    /// zero cannot be told from an empty answer by Data alone.
    /// </summary>
    public class decimalResult
    {
        public decimalResult(bool isSuccess, string message, string errorMessage, decimal data, int totalCount = 0)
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
        public decimal Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Data is an int here, shaped like intResult; nothing in the class says what the number
    /// counts.
    /// </summary>
    public class DeleteResult
    {
        public DeleteResult(bool isSuccess, string message, string errorMessage, int data, int totalCount = 0)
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
        public int Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of districts with the shared result fields.
    /// </summary>
    public class DistrinctListResult
    {
        public DistrinctListResult(bool isSuccess, string message, string errorMessage, List<Distrinct> data, int totalCount = 0)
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
        public List<Distrinct> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of currencies; its name puts List at the end, unlike most list results here.
    /// </summary>
    public class ForexResultList
    {
        public ForexResultList(bool isSuccess, string message, string errorMessage, List<Forex> data, int totalCount = 0)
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
        public List<Forex> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// One product, not a list; a null Data means no product came with the result.
    /// </summary>
    public class GetProductResult
    {
        public GetProductResult(bool isSuccess, string message, string errorMessage, GetProduct data, int totalCount = 0)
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
        public GetProduct Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Same shape as DeleteResult, with an int Data that is 0 when the caller passes 0.
    /// </summary>
    public class intResult
    {
        public intResult(bool isSuccess, string message, string errorMessage, int data, int totalCount = 0)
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
        public int Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of OrderComplate records with the shared result fields.
    /// </summary>
    public class OrderComplateResult
    {
        public OrderComplateResult(bool isSuccess, string message, string errorMessage, List<OrderComplate> data, int totalCount = 0)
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
        public List<OrderComplate> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of order lines, each holding its own nested Lines list.
    /// </summary>
    public class OrderDetailResult
    {
        public OrderDetailResult(bool isSuccess, string message, string errorMessage, List<OrderDetail> data, int totalCount = 0)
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
        public List<OrderDetail> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of kartela lines with the shared result fields.
    /// </summary>
    public class OrderKartelaDetailResult
    {
        public OrderKartelaDetailResult(bool isSuccess, string message, string errorMessage, List<OrderKartelaDetail> data, int totalCount = 0)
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
        public List<OrderKartelaDetail> Data { get; set; }
        public int TotalCount { get; set; }
    }

    public class OrderKartelaResult
    {
        public OrderKartelaResult(bool isSuccess, string message, string errorMessage, Model.OrderKartelaResult data, int totalCount = 0)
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
        public Model.OrderKartelaResult Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Its list elements are of the type OrderNote in a PostModel namespace, not one of the Model
    /// types here.
    /// </summary>
    public class OrderNoteListResult
    {
        public OrderNoteListResult(bool isSuccess, string message, string errorMessage, List<PostModel.OrderNote> data, int totalCount = 0)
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
        public List<PostModel.OrderNote> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Carries one OrderShare; Data is null when none is given.
    /// </summary>
    public class OrderShareResult
    {
        public OrderShareResult(bool isSuccess, string message, string errorMessage, OrderShare data, int totalCount = 0)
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
        public OrderShare Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of wait-list orders with the shared result fields.
    /// </summary>
    public class OrderWaitListResult
    {
        public OrderWaitListResult(bool isSuccess, string message, string errorMessage, List<OrderWaitList> data, int totalCount = 0)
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
        public List<OrderWaitList> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of projects with the shared result fields.
    /// </summary>
    public class ProjectListResult
    {
        public ProjectListResult(bool isSuccess, string message, string errorMessage, List<ProjectItem> data, int totalCount = 0)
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
        public List<ProjectItem> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Report rows; TotalCount is whatever the caller passes and is not checked against Data.Count.
    /// </summary>
    public class RpSalesPersonDetailResult
    {
        public RpSalesPersonDetailResult(bool isSuccess, string message, string errorMessage, List<RpSalesPersonDetail> data, int totalCount = 0)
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
        public List<RpSalesPersonDetail> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// One report totals record, not a list.
    /// </summary>
    public class RpSalesPersonHeaderResult
    {
        public RpSalesPersonHeaderResult(bool isSuccess, string message, string errorMessage, RpSalesPersonHeader data, int totalCount = 0)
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
        public RpSalesPersonHeader Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of sales employees with the shared result fields.
    /// </summary>
    public class SalesEmployeeListResult
    {
        public SalesEmployeeListResult(bool isSuccess, string message, string errorMessage, List<SalesEmployee> data, int totalCount = 0)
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
        public List<SalesEmployee> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of samples with the shared result fields.
    /// </summary>
    public class SampleListResult
    {
        public SampleListResult(bool isSuccess, string message, string errorMessage, List<SampleList> data, int totalCount = 0)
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
        public List<SampleList> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of counted serial lines with the shared result fields.
    /// </summary>
    public class SerialCountDetailResult
    {
        public SerialCountDetailResult(bool isSuccess, string message, string errorMessage, List<SerialCountDetail> data, int totalCount = 0)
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
        public List<SerialCountDetail> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// List of count documents with the shared result fields.
    /// </summary>
    public class SerialCountHeaderResult
    {
        public SerialCountHeaderResult(bool isSuccess, string message, string errorMessage, List<SerialCountHeader> data, int totalCount = 0)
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
        public List<SerialCountHeader> Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// One serial looked up for counting; Data is null when none is given.
    /// </summary>
    public class SerialCountProductInfoResult
    {
        public SerialCountProductInfoResult(bool isSuccess, string message, string errorMessage, SerialCountProductInfo data, int totalCount = 0)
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
        public SerialCountProductInfo Data { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// One serial with its stock place; Data is null when none is given.
    /// </summary>
    public class SerialProductInfoResult
    {
        public SerialProductInfoResult(bool isSuccess, string message, string errorMessage, SerialProductInfo data, int totalCount = 0)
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
        public SerialProductInfo Data { get; set; }
        public int TotalCount { get; set; }
    }
}
