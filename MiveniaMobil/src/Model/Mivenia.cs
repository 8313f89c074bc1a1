/*
 * Plain data classes with auto-properties and no logic, grouped into two namespaces: PostModel
 * holds credential, session, shipping, barcode, order, offer, pricing and note shapes, and the
 * inner Model namespace holds row shapes for stock, addresses, accounts, orders, offers, users and
 * item lookups. Because the inner namespace is declared inside Mivenia.Mobil.Model, its full name
 * is Mivenia.Mobil.Model.Model, so a file that only imports Mivenia.Mobil.Model does not see its
 * types. Nothing here validates or fills a value: unset strings stay null, numbers read 0 and
 * non-nullable DateTime fields read DateTime.MinValue.
 */
using System;

namespace Mivenia.Mobil.Model
{
    namespace PostModel
    {   
        /// <summary>
        /// Holds a user name and password as plain strings; neither is checked or trimmed here.
        /// </summary>
        public class AccountLogin
        {
            public string Username { get; set; }
            public string Password { get; set; }
        }
        /// <summary>
        /// Same credential pair as AccountLogin plus Firmnumber, which is kept as a string, so any
        /// leading zeros in it are kept.
        /// </summary>
        public class LogoLogin
        {
            public string Firmnumber { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
        }
        /// <summary>
        /// Carries only a SessionId, the same property name that LogoResult holds.
        /// </summary>
        public class LogoLogout
        {
            public string SessionId { get; set; }
        }

        /// <summary>
        /// IsSuccess is a bool that starts false, so an instance whose fields were never set reads
        /// as a failure with a null ErrorMessage and SessionId.
        /// </summary>
        public class LogoResult
        {
            public string ErrorMessage { get; set; }
            public bool IsSuccess { get; set; }
            public string SessionId { get; set; }
        }

        /// <summary>
        /// Every numeric field except Amount is an int, so DemandAmount holds whole numbers only
        /// while Amount is a double; the three DateTime fields are not nullable and read
        /// DateTime.MinValue when never set.
        /// </summary>
        public class Shipping
        {
            public int CountyServiceCode { get; set; }
            public int ShipCarrierCode { get; set; }
            public int RecId { get; set; }
            public int ProcessCategory { get; set; }
            public int CurrAccTypeCode { get; set; }
            public int CompanyCode { get; set; }
            public int WarehouseCode { get; set; }
            public int ShipTypeCode { get; set; }
            public int CurrAccCode { get; set; }
            public int OfferId { get; set; }
            public int DemandAmount { get; set; }
            public double Amount { get; set; }
            public string DocumentNo { get; set; }
            public string ShipWaybillNo { get; set; }
            public string BarcodeNo { get; set; }
            public string Desc { get; set; }
            public string OrderNumber { get; set; }
            public DateTime OrderDate { get; set; }
            public string OfferNumber { get; set; }
            public DateTime OfferDate { get; set; }
            public DateTime DemandDate { get; set; }
            public string BarcodeResult { get; set; }
            public int DocTrackingNr { get; set; }
            public int DocumentSerial { get; set; }
        }

        /// <summary>
        /// Carries RecId and RecordID as two separate ints, and Total, Completed and Remaining as
        /// three independent counts that nothing here keeps consistent: Total 10 and Completed 4
        /// give Remaining 6 only if whoever fills the object sets it so.
        /// </summary>
        public class Barcode
        {
            //Sipariş/Teklif Barkod Okutma
            public string Barcode1 { get; set; }
            public int RecId { get; set; }
            public int RecordID { get; set; }
            public string BarcodeResult { get; set; }
            public string DocumentNo { get; set; }
            public string ReportNo { get; set; }
            public string Desc { get; set; }
            public int WorkID { get; set; }
            public int WorkResultID { get; set; }            
            public int Total { get; set; }
            public int Completed { get; set; }
            public int Remaining { get; set; }
            //Siparş Listesi
            public int HeaderId { get; set; }
            //Diger
            public int DocTrackingNr { get; set; }
            public int DocumentSerial { get; set; }
        }

        /// <summary>
        /// Unlike Barcode and Shipping, BarcodeResult here is an int, and InventoryCode is an int
        /// while PricingRecordNewRecord keeps InventoryCode as a string, so code moving values
        /// between these types has to convert them.
        /// </summary>
        public class StockBarcode
        {
            public string Barcode1 { get; set; }
            public int RecId { get; set; }
            public int BarcodeResult { get; set; }
            public int InventoryCode { get; set; }
            public string SetCode { get; set; }
        }
        
        /// <summary>
        /// CurrAccTypeCode, ShipTypeCode and CurrAccCode are strings here although Shipping holds
        /// them as ints, and DocTrackingNr and DocumentSerial are nullable doubles rather than
        /// ints.
        /// </summary>
        public class AddOrder
        {
            public DateTime DocumentDate { get; set; }
            public string InvoiceNumber { get; set; }
            public int ProcessCategory { get; set; }
            public string CurrAccTypeCode { get; set; }
            public int CompanyCode { get; set; }
            public int WarehouseCode { get; set; }
            public string ReceiveCode { get; set; }
            public string ShipTypeCode { get; set; }
            public double ExchRate { get; set; }
            public string CurrAccCode { get; set; }            
            public string DocumentNo { get; set; }            
            public string Desc { get; set; }
            public string Barcode { get; set; }
            public double Price { get; set; }
            public double Amount { get; set; }
            public double Vat { get; set; }
            public string OrderNumber { get; set; }
            /// <summary>
            /// OrderDate and ExpirationDate are nullable, so leaving them unset keeps them null
            /// rather than DateTime.MinValue.
            /// </summary>
            public DateTime? OrderDate { get; set; }
            public DateTime? ExpirationDate { get; set; }
            public string OtherTrCurrencyCode { get; set; }
            public string LocalTrcurrencyCode { get; set; }
            public double? DocTrackingNr { get; set; }
            public double? DocumentSerial { get; set; }
        }

        /// <summary>
        /// Has the same fields as AddOrder except that InvoiceNumber and ExpirationDate are absent
        /// and OrderDate is a non-nullable DateTime, which reads DateTime.MinValue when unset.
        /// </summary>
        public class AddOffer
        {
            public DateTime DocumentDate { get; set; }
            public string OrderNumber { get; set; }
            public DateTime OrderDate { get; set; }
            public int ProcessCategory { get; set; }
            public string CurrAccTypeCode { get; set; }
            public int CompanyCode { get; set; }
            public int WarehouseCode { get; set; }
            public string ReceiveCode { get; set; }
            public string ShipTypeCode { get; set; }
            public double ExchRate { get; set; }
            public string CurrAccCode { get; set; }
            public string DocumentNo { get; set; }            
            public string Desc { get; set; }
            public string Barcode { get; set; }
            public double Price { get; set; }
            public double Amount { get; set; }
            public double Vat { get; set; }
            public string OtherTrCurrencyCode { get; set; }
            public string LocalTrcurrencyCode { get; set; }
            public double? DocTrackingNr { get; set; }
            public double? DocumentSerial { get; set; }                    
        }

        /// <summary>
        /// AccCode is a nullable int, so a record can be built without an account and AccCode stays
        /// null; Price is a plain double that reads 0 when unset.
        /// </summary>
        public class PricingRecordNewRecord
        {
            public int? AccCode { get; set; }
            public string InventoryCode { get; set; }
            public string CurrTypeCode { get; set; }
            public double Price { get; set; }
        }

        /// <summary>
        /// Pairs the note text in NoteDesc with an int HeaderId.
        /// </summary>
        public class AddOrderNote
        {
            public string NoteDesc { get; set; }
            public int HeaderId { get; set; }
        }
    }
namespace Model
    {
        /// <summary>
        /// Same three properties as PostModel.LogoResult but a separate type; the two are not
        /// assignable to each other, so a value of one must be copied field by field into the
        /// other.
        /// </summary>
        public class LogoResult
        {
            public string ErrorMessage { get; set; }
            public bool IsSuccess { get; set; }
            public string SessionId { get; set; }
        }

        /// <summary>
        /// Price is Nullable&lt;double&gt;, so a missing price stays null, whereas Amounts is a
        /// plain double that reads 0 when unset; Active is an int rather than a bool.
        /// </summary>
        public class Stock
        {
            public string Name { get; set; }
            public string GlobalCode { get; set; }
            public string Code { get; set; }
            public string Picture { get; set; }
            public string Description { get; set; }
            public int Active { get; set; }
            public double Amounts { get; set; }            
            public string Birim { get; set; }
            public string Marka { get; set; }
            public Nullable<double> Price { get; set; }
            public int PricingRuleHeaderRef { get; set; }
            public string CurrTypeCode { get; set; }
            public int RecId { get; set; }
        }

        /// <summary>
        /// Every code, including ProvinceCode, RegionCode and TownCode, is a string; RecId is the
        /// only numeric member.
        /// </summary>
        public class AddressList
        {
            public string ProvinceCode { get; set; }
            public string FullAdressName { get; set; }
            public string AdressPlaceName { get; set; }
            public string AdressPlaceCode { get; set; }
            public string RegionCode { get; set; }
            public string RegionName { get; set; }
            public string TownCode { get; set; }
            public string TownName { get; set; }
            public int RecId { get; set; }
        }

        /// <summary>
        /// CurrAccTypeCodeID and CurrAccTypeCode are two separate ints, and CurrAccTypeName,
        /// BranchName and SalesmanName sit beside their int codes with nothing here tying each name
        /// to its code.
        /// </summary>
        public class CariList
        {
            public string Code { get; set; }
            public string GlobalCode { get; set; }
            public string Desc { get; set; }
            public string Code2 { get; set; }
            public int CurrAccTypeCodeID { get; set; }
            public int CurrAccTypeCode { get; set; }
            public string CurrAccTypeName { get; set; }
            public int BranchCode { get; set; }
            public string BranchName { get; set; }
            public int SalesmanCode { get; set; }
            public string SalesmanName { get; set; }
            public string FirmName { get; set; }
            public string TaxOffice { get; set; }
            public string TaxNr { get; set; }
            public int RecId { get; set; }
        }

        /// <summary>
        /// LogRecID and RecId are distinct ints; unlike OfferList, RecId and DataStatus here are
        /// non-nullable and read 0 when unset.
        /// </summary>
        public class OrderList
        {
            public int LogRecID { get; set; }
            public int RecId { get; set; }
            public string DocumentNo { get; set; }
            public DateTime DocumentDate { get; set; }
            public string Code { get; set; }
            public string Desc { get; set; }
            public string InvoiceNumber { get; set; }
            public double Amount { get; set; }
            public int DataStatus { get; set; }
            public string Address { get; set; }
            public string Banner { get; set; }
            public string Invoice { get; set; }
            public string Barkod { get; set; }
            public string InCode { get; set; }
            public string CurrAccName { get; set; }
            public string InName { get; set; }
        }

        /// <summary>
        /// Amount is stored beside Quantity and Price and is not computed from them here, so
        /// Quantity 2 and Price 5 give Amount 10 only if the source sets it so.
        /// </summary>
        public class OrderItemList
        {
            public int LineRecId { get; set; }
            public double Quantity { get; set; }
            public double Price { get; set; }
            public double Amount { get; set; }
            public string InventoryCode { get; set; }
            public string InventoryName { get; set; }
            public string Value1 { get; set; }
            public string Value2 { get; set; }
            public int DataStatus { get; set; }
            public int EXPRESSION13 { get; set; }
            public string EXPRESSION8 { get; set; }
        }

        /// <summary>
        /// RecId, CurrAccTypeCode and DataStatus are nullable ints, so a row can carry null for
        /// them, while LogRecID, DocumentDate and OrderDate are not nullable.
        /// </summary>
        public class OfferList
        {
            public int LogRecID { get; set; }
            public int? RecId { get; set; }
            public string DocumentNo { get; set; }
            public DateTime DocumentDate { get; set; }
            public int? CurrAccTypeCode { get; set; }
            public string Code { get; set; }
            public string Desc { get; set; }
            public string OrderNumber { get; set; }
            public DateTime OrderDate { get; set; }
            public double Amount { get; set; }
            public int? DataStatus { get; set; }
            public string DataStatusDescription { get; set; }
            public string OfficialNo { get; set; }
            public string Invoice { get; set; }
            public string Address { get; set; }
            public string State { get; set; }
            public string CurrAccName { get; set; }
        }

        /// <summary>
        /// Has the same members as OrderItemList but is a separate type, so rows of one cannot be
        /// assigned to a list of the other.
        /// </summary>
        public class OfferItemList
        {
            public int LineRecId { get; set; }
            public double Quantity { get; set; }
            public double Price { get; set; }
            public double Amount { get; set; }
            public string InventoryCode { get; set; }
            public string InventoryName { get; set; }
            public string Value1 { get; set; }
            public string Value2 { get; set; }
            public int DataStatus { get; set; }
            public int EXPRESSION13 { get; set; }
            public string EXPRESSION8 { get; set; }
        }

        /// <summary>
        /// Keeps Password and SessionId as plain strings next to the user fields; RecId is the only
        /// numeric member.
        /// </summary>
        public class UserList
        {
            public int RecId { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public string SessionId { get; set; }
            public string UserCode { get; set; }
            public string Title { get; set; }
            public string UserType { get; set; }
        }

        /// <summary>
        /// Every measurement field is a string; OrderKartela.ProductInfo reads fields of these
        /// names, turns each non-empty one into a decimal with Convert.ToDecimal, uses zero for
        /// null or empty, and treats a non-empty Image as base64 text.
        /// </summary>
        public class OrderKartelaResult
        {
            public string FPus { get; set; }
            public string FComposition { get; set; }
            public string FFine { get; set; }
            public string FRawWeight { get; set; }
            public string FRawWidth { get; set; }
            public string FWeight { get; set; }
            public string FWidth { get; set; }
            public int RecId { get; set; }
            public string InventoryCode { get; set; }
            public string InventoryName { get; set; }
            public string SpecialCode { get; set; }
            public string Image { get; set; }
        }
    }
}
