/*
 * Wraps a remote JSON web API with one async method per endpoint, covering login, warehouses,
 * accounts, receipts, orders, reports, samples and serial counting. Each method first awaits
 * getBaseUrl, which reads the stored server settings from App.Database, then creates its own
 * HttpClient on that base address and sends a single request. On a 2xx status it reads the body as
 * a string and deserializes it with Newtonsoft.Json into the method's result type. On any other
 * status it builds a local result with a false flag, fixed text and no payload, or returns plain
 * false for the bool-returning checks. The class holds no fields, so methods can be called in any
 * order and share state only through the server settings and the server itself; transport errors,
 * malformed base addresses and unparsable JSON are not caught here and reach the caller as
 * exceptions.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.Data;
using Mivenia.Mobil.Model.PostModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Mivenia.Mobil.Service
{
    public class ManageService
    {
        public async Task<string> getBaseUrl()
        {
            // The reads below assume GetServerSet yields a Settings object; if it returns null,
            // the first property access throws NullReferenceException and the calling method fails
            // before any request is sent.
            Settings settings = await App.Database.GetServerSet();
            // Only Group equal to 1 selects plain http. Every other value, including 0 or a value
            // that was never set, falls through to https.
            string http = settings.Group == 1 ? "http://" : "https://";
            // SpecialValue is used as a port and gets a leading colon only when it is non-empty. A
            // null or empty value adds nothing, so the scheme's default port applies: 80 for http,
            // 443 for https.
            string port = !string.IsNullOrEmpty(settings.SpecialValue) ? ":" + settings.SpecialValue : "";

            // The trailing slash matters. Relative paths such as "api/User/Login" are resolved
            // against BaseAddress, and without the slash they would replace the last segment of
            // any path in SetValue instead of being appended to it. Paths that begin with "/",
            // used by several methods below, resolve from the host root and drop any path part
            // that SetValue contains.
            return http + settings.SetValue + port + "/";
        }
        /// <summary>
        /// Sends the user name and password as query parameters to the login endpoint and returns
        /// the server's LoginResult unchanged. The fallback at the end covers only non-success
        /// status codes; a refused connection or a DNS failure throws from GetAsync instead.
        /// </summary>
        public async Task<LoginResult> GetUser(string userName, string passWord)
        {
            // Each method creates its own client, so the headers and base address set here apply
            // only to this one request.
            var client = new HttpClient();
            // new Uri throws UriFormatException if the settings produce an address it cannot
            // parse, so a bad server setting fails here before any network traffic.
            client.BaseAddress = new Uri(await getBaseUrl());
            // Asks for JSON, which is the format the DeserializeObject call below expects to
            // parse.
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            // The ?? operator turns a null argument into an empty string, because EscapeDataString
            // would throw on null. Escaping also keeps reserved characters inside their parameter;
            // for example, a password "a&b" is sent as "a%26b" and does not start a new query key.
            var response = await client.GetAsync($"api/User/Login?username={Uri.EscapeDataString(userName ?? "")}&pass={Uri.EscapeDataString(passWord ?? "")}");
            // Any 2xx status counts as success. 3xx, 4xx and 5xx statuses all go to the fallback
            // at the end of the method.
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                // The body is mapped straight to LoginResult. Whether the credentials were
                // accepted is decided by the fields the server fills in, not by the HTTP status,
                // since a rejected login can still arrive with status 200.
                return JsonConvert.DeserializeObject<LoginResult>(content);
            }
            // The fallback puts the status code's enum name, such as "NotFound" or
            // "InternalServerError", in the second argument and a fixed message in the third, with
            // null as the payload.
            return new LoginResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Fetches the full warehouse list. The request takes no parameters and follows the same
        /// header, success check and fallback shape as GetUser.
        /// </summary>
        public async Task<WarehouseListResult> GetWarehouse()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Warehouse/List");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<WarehouseListResult>(content);
            }
            // A non-success status yields a null payload, so callers must check the success flag
            // before iterating the list.
            return new WarehouseListResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Looks up a barcode for type 140 receipts, scoped to an account code. Both values are
        /// null-coalesced and escaped as in GetUser, so a null barcode is sent as an empty
        /// ImrBarcode value rather than throwing.
        /// </summary>
        public async Task<_140ImrResult> Get140Imr(string barcode, string accCode)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Recepit/140/ImrBarcode?ImrBarcode={Uri.EscapeDataString(barcode ?? "")}&AccCode={Uri.EscapeDataString(accCode ?? "")}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                // The returned object is whatever the server sent. A lookup that finds nothing can
                // still succeed at the HTTP level and report its outcome only through fields
                // inside _140ImrResult.
                return JsonConvert.DeserializeObject<_140ImrResult>(content);
            }
            return new _140ImrResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Creates a type 140 receipt entry by posting the whole _140ImrPost as the request body
        /// and returns the server's _140InsertResult.
        /// </summary>
        public async Task<_140InsertResult> _140Insert(_140ImrPost _140ImrPost)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            // SerializeObject writes the object's public properties under their own names, unless
            // attributes on the type change that. Renaming a property on _140ImrPost therefore
            // changes the JSON key the server receives. The UTF-8 encoding and the
            // "application/json" media type together set the Content-Type header of the request.
            var stringContent = new StringContent(JsonConvert.SerializeObject(_140ImrPost), Encoding.UTF8, "application/json");
            // The relative path joins onto the base address, so the final URL is the getBaseUrl
            // result followed by "api/Recepit/140/Add".
            var response = await client.PostAsync($"api/Recepit/140/Add", stringContent);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_140InsertResult>(content);
            }
            // The status code name goes in the second argument, matching GetUser, with a null
            // payload.
            return new _140InsertResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Same POST pattern as _140Insert, but for type 134 receipts. It serializes an
        /// _134ImriPost (parameter named _134ImrPost) and posts it to the 134 add route.
        /// </summary>
        public async Task<_134InsertResult> _134Insert(_134ImriPost _134ImrPost)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var stringContent = new StringContent(JsonConvert.SerializeObject(_134ImrPost), Encoding.UTF8, "application/json");
            var response = await client.PostAsync($"api/Recepit/134/Add", stringContent);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_134InsertResult>(content);
            }
            // The fallback mirrors _140Insert: status code text second, fixed message third, null
            // payload.
            return new _134InsertResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Reads the lines of one type 140 receipt by its header id. int.ToString yields only
        /// digits and an optional minus sign, so the value needs no escaping; for example, 57 is
        /// sent as "headerId=57".
        /// </summary>
        public async Task<_140ImrListResult> Get_140Detail(int headerId)
        {
            
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Recepit/140/Detail?headerId={headerId.ToString()}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_140ImrListResult>(content);
            }
            // In this fallback the fixed message is the second argument and the status code text
            // is the third, the reverse of GetUser. Argument order varies across methods in this
            // class, so code that reads these fields has to know which method produced them.
            return new _140ImrListResult(false, "Server Bağlantı Hatası", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Updates one type 140 receipt line by sending _140ImrPut as a JSON PUT body. It returns
        /// the server's _140ImrUpdateResult.
        /// </summary>
        public async Task<_140ImrUpdateResult> _140LineUpdate(_140ImrPut updateData)
        {
            //api/Recepit/140/Line/Update
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var stringContent = new StringContent(JsonConvert.SerializeObject(updateData), Encoding.UTF8, "application/json");
            // PutAsync carries the serialized body, unlike the body-less PUT calls further down
            // that pass null content.
            var response = await client.PutAsync($"api/Recepit/140/Line/Update", stringContent);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_140ImrUpdateResult>(content);
            }
            // The failure result carries false as its payload value, with the fixed text second
            // and the status code third.
            return new _140ImrUpdateResult(false, "Servis Hata", response.StatusCode.ToString(), false);
        }
        /// <summary>
        /// Deletes one type 140 receipt line by id using HTTP DELETE, with the id in the query
        /// string because DeleteAsync sends no body.
        /// </summary>
        public async Task<DeleteResult> _140DeleteLine(int lineId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.DeleteAsync($"api/Recepit/140/Line/Delete?lineId={lineId.ToString()}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<DeleteResult>(content);
            }
            // The numeric payload of the fallback is 0, so a zero together with a false flag means
            // the service gave no answer, not that zero rows were affected.
            return new DeleteResult(false, "Servis Bağlantı Hatası", response.StatusCode.ToString(), 0);
        }
        /// <summary>
        /// Deletes a whole type 140 receipt by header id. What happens to its lines is decided on
        /// the server side.
        /// </summary>
        public async Task<DeleteResult> _140DeleteHeader(int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.DeleteAsync($"api/Recepit/140/Delete?headerId={headerId.ToString()}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<DeleteResult>(content);
            }
            return new DeleteResult(false, "Servis Bağlantı Hatası", response.StatusCode.ToString(), 0);
        }
        /// <summary>
        /// Same DELETE as _140DeleteHeader, sent to the 134 route, with the same fallback layout.
        /// </summary>
        public async Task<DeleteResult> _134DeleteHeader(int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.DeleteAsync($"api/Recepit/134/Delete?headerId={headerId.ToString()}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<DeleteResult>(content);
            }
            return new DeleteResult(false, "Servis Bağlantı Hatası", response.StatusCode.ToString(), 0);
        }
        /// <summary>
        /// Searches accounts by free-text keyword. A null keyword is sent as an empty value, and
        /// escaping keeps spaces, "&amp;" and "=" inside the single keyword parameter.
        /// </summary>
        public async Task<CurrAccResult> SearchAcc(string keyword)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Account/Search?keyword={Uri.EscapeDataString(keyword ?? "")}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<CurrAccResult>(content);
            }
            // The fixed text is second and the status code is third here, with a null list
            // payload.
            return new CurrAccResult(false, "Servis Bağlantı Hatası", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Lists the locations that belong to one warehouse, identified by warehouseId.
        /// </summary>
        public async Task<WarehouseLocationResult> GetWarehouseLocation( int warehouseId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Warehouse/Location/List?warehouseId={warehouseId.ToString()}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<WarehouseLocationResult>(content);
            }
            // As in the other list calls, the payload is null on failure, so check the flag before
            // binding the result to a list.
            return new WarehouseLocationResult(false, "Servis Baglantı Hatası", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Checks a single account code against the server and returns a CurrAccResultSingle
        /// instead of a list.
        /// </summary>
        public async Task<CurrAccResultSingle> GetCurrAccControl(string AccCode)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Account/Control?AccCode={AccCode}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<CurrAccResultSingle>(content);
            }
            // The failure result carries a null account, with the fixed text second and the status
            // code third.
            return new CurrAccResultSingle(false, "Servis Bağlantı Hatası", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Lists work orders for an inventory item and a receipt item. The first query key is sent
        /// exactly as spelled here, InventroyId, so changing its spelling changes which parameter
        /// the server receives.
        /// </summary>
        public async Task<WorkOrderListResult> GetWorkOrderList(int inventoryId, int reciptItemId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Recepit/WorkOrder/List?InventroyId={inventoryId.ToString()}&reciptItemId={reciptItemId.ToString()}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<WorkOrderListResult>(content);

            }
            // This fallback uses the same argument layout as SearchAcc.
            return new WorkOrderListResult(false, "Servis Bağlantı Hatası", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Fetches the list of type 134 receipt sub-types. The request takes no parameters.
        /// </summary>
        public async Task<_134SubTypeListResult> Get134SubTypes()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Recepit/134/SubType/List");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_134SubTypeListResult>(content);

            }
            return new _134SubTypeListResult(false, "Servis Bağlantı Hatası", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Barcode lookup for type 134 receipts, parallel to Get140Imr. Here the account code is
        /// sent under the key AccessCode rather than AccCode.
        /// </summary>
        public async Task<_134ImriResult> Get134Imr(string barcode,string accCode)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Recepit/134/ImrBarcode?ImrBarcode={barcode}&AccessCode={accCode}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_134ImriResult>(content);
            }
            // This fallback follows GetUser's order, with the status code second and the fixed
            // message third.
            return new _134ImriResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Fetches kartela information for an order by keyword. The path begins with "/", so it
        /// resolves from the host root, as described at getBaseUrl.
        /// </summary>
        public async Task<OrderKartelaResult> GetOrderKartela(string keyword)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"/api/Order/Kartela/Info?keyword={keyword}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OrderKartelaResult>(content);
            }
            return new OrderKartelaResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Adds a kartela line by posting AddKartelaOrder as JSON and returns an intResult.
        /// </summary>
        public async Task<intResult> AddLineOrderKartela(AddKartelaOrder lineInfo)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var stringContent = new StringContent(JsonConvert.SerializeObject(lineInfo), Encoding.UTF8, "application/json");
            var response = await client.PostAsync($"api/Order/Kartela/Add", stringContent);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<intResult>(content);
            }
            // On failure the integer payload is 0, with the status code second and a fixed message
            // third.
            return new intResult(false, response.StatusCode.ToString(), "Servise Veri Gönderilemedi", 0);
        }
        /// <summary>
        /// Reads the kartela lines of one order. The method's HeaderId parameter is sent under the
        /// key orderHeaderId.
        /// </summary>
        public async Task<OrderKartelaDetailResult> GetOrderKartelaDetail(int HeaderId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Kartela/Detail?orderHeaderId={HeaderId.ToString()}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OrderKartelaDetailResult>(content);
            }
            return new OrderKartelaDetailResult(false, response.StatusCode.ToString(), "Servis Bağlantısı Sağlanamadı", null);
        }
        /// <summary>
        /// Marks an order's kartela as complete with a PUT that has null content. No body is sent,
        /// and the header id travels only in the query under the key headerID.
        /// </summary>
        public async Task<stringResult> UpdateOrderKartelaComplate(int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.PutAsync($"/api/Order/Kartela/Complate?headerID={headerId.ToString()}", null);
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<stringResult>(content);
            }
            // On failure this returns an empty string as the payload rather than null.
            return new stringResult(false, response.StatusCode.ToString(), "Servis Bağlantısı Sağlanamadı", "");
        }
        /// <summary>
        /// Sets the quantity of one kartela line through query parameters on a body-less PUT. qty
        /// is formatted by decimal.ToString(), which follows the current thread culture's number
        /// format.
        /// </summary>
        public async Task<intResult> UpdateOrderKartelaLine(int lineId, decimal qty)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.PutAsync($"/api/Order/Kartela/Update?lineID={lineId.ToString()}&Qty={qty.ToString()}",null);
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<intResult>(content);
            }
            // The fallback returns 0 with a false flag, in the same layout as AddLineOrderKartela.
            return new intResult(false, response.StatusCode.ToString(), "Servis Bağlantısı Sağlanamadı", 0);
        }
        /// <summary>
        /// Deletes a single kartela line by id, using a root-relative path.
        /// </summary>
        public async Task<intResult> DeleteOrderKartelaLine(int lineId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.DeleteAsync($"/api/Order/Kartela/Line/Delete?lineId={lineId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<intResult>(content);
            }
            return new intResult(false, response.StatusCode.ToString(), "Servis Bağlantısı Sağlanamadı", 0);
        }
        /// <summary>
        /// Deletes a whole kartela order by header id. Use DeleteOrderKartelaLine to remove a
        /// single line instead.
        /// </summary>
        public async Task<intResult> DeleteOrderKartela(int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.DeleteAsync($"/api/Order/Kartela/Delete?headerId={headerId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<intResult>(content);
            }
            return new intResult(false, response.StatusCode.ToString(), "Servis Bağlantısı Sağlanamadı", 0);
        }
        /// <summary>
        /// Lists account groups. Like the tax office, city and district lists below, it takes no
        /// body, and a failure yields a null payload.
        /// </summary>
        public async Task<AccountGroupListResult> GetAccountGroupList()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");

            var response = await client.GetAsync($"/api/Account/Group");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<AccountGroupListResult>(content);
            }
            return new AccountGroupListResult(false, response.StatusCode.ToString(), "Servis Bağlantısı Sağlanamadı", null);
        }
        /// <summary>
        /// Lists tax offices. It follows the same root-relative GET pattern as GetAccountGroupList.
        /// </summary>
        public async Task<TaxOfficeListResult> GetTaxOffice()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");

            var response = await client.GetAsync($"/api/Account/TaxOffice"); 
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<TaxOfficeListResult>(content);
            }
            return new TaxOfficeListResult(false, response.StatusCode.ToString(), "Servis Bağlantısı Sağlanamadı", null);
        }
        /// <summary>
        /// Lists cities, using the same request and fallback shape as the two methods above.
        /// </summary>
        public async Task<CityListResult> GetCitys()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");

            var response = await client.GetAsync($"/api/Account/City");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<CityListResult>(content);
            }
            return new CityListResult(false, response.StatusCode.ToString(), "Servis Bağlantısı Sağlanamadı", null);
        }
        /// <summary>
        /// Lists the districts of one city, identified by cityId.
        /// </summary>
        public async Task<DistrinctListResult> GetDistrinct(int cityId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"/api/Account/Distrinct?cityId={cityId.ToString()}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<DistrinctListResult>(content);
            }
            return new DistrinctListResult(false, response.StatusCode.ToString(), "Servis Bağlantısı Sağlanamadı", null);
        }
        /// <summary>
        /// Creates an account by posting AddAccount as JSON and returns the server's stringResult.
        /// </summary>
        public async Task<stringResult> InsertAccount(AddAccount addAccount)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var stringContent = new StringContent(JsonConvert.SerializeObject(addAccount),Encoding.UTF8,"application/json");
            var response = await client.PostAsync($"/api/Account/Add",stringContent);
         if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<stringResult>(content);
            }
            // As in UpdateOrderKartelaComplate, the failure payload is an empty string, not null.
            return new stringResult(false, response.StatusCode.ToString(), "Servis Bağlantısı Sağlanamadı", "");
        }
        /// <summary>
        /// Lists the addresses of one account. AccountId is sent under the key currAccId.
        /// </summary>
        public async Task<AccountAdressListResult> GetAccountAdress(int AccountId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"/api/Account/Adress/List?currAccId={AccountId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<AccountAdressListResult>(content);
            }
            // This fallback uses the literal "Error" where most others put the status code, so the
            // HTTP status is not kept in the result.
            return new AccountAdressListResult(false, "Error", "Servis Bağlantı Hatası", null);
        }
        /// <summary>
        /// Looks up a product by barcode in the context of an account and an order header. headerId
        /// is sent under the key header.
        /// </summary>
        public async Task<GetProductResult> GetProductInfo(string barcode, int currAccId, int headerId)
        {  var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Varinant/GetProduct?barcode={barcode}&currAccId={currAccId.ToString()}&header={headerId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetProductResult>(content);
            }
            // Like GetAccountAdress, this fallback carries "Error" and a fixed message, and no
            // status code.
            return new GetProductResult(false, "Error", "Servis Bağlantı Hatası", null); 
        }
        /// <summary>
        /// Posts an OrderPost to the variant add route and returns AddOrderVariantResult.
        /// GetCalcTotals and DeleteOrderVarianLine return this same type.
        /// </summary>
        public async Task<AddOrderVariantResult> InserVariantOrder(OrderPost order)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "appliction/json");
            var stringContent = new StringContent(JsonConvert.SerializeObject(order), Encoding.UTF8, "application/json");
            var response = await client.PostAsync($"api/Order/Variant/Add",stringContent);
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<AddOrderVariantResult>(content);
            }
            // Both text fields of the fallback are fixed, so no status code reaches the caller.
            return new AddOrderVariantResult(false, "Server Bağlantı Hatası", "Bilgiler Gönderilemedi", null);
        }
        /// <summary>
        /// Deletes a variant order by header id with HTTP DELETE.
        /// </summary>
        public async Task<stringResult> DeleteVariantOrder(int HeaderId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.DeleteAsync($"api/Order/Variant/Delete?HeaderId={HeaderId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<stringResult>(content);
            }
            // The fallback fills only the first text field. The second text field and the payload
            // are empty strings.
            return new stringResult(false, "Server Bağlantı Hatası", "", "");
        }
        /// <summary>
        /// Completes a variant order. This action is sent as a GET request, so the server route it
        /// targets has to accept GET.
        /// </summary>
        public async Task<stringResult> ComplateVariantOrder(int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Variant/Complate?HeaderId={headerId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<stringResult>(content);
            }
            return new stringResult(false, "Server Bağlantı Hatası", "Server Erişlemedi", "");
        }
        /// <summary>
        /// Posts an OrderAttachment to the kartela photo route. The whole attachment is serialized
        /// into one JSON string in memory before sending, so the request size grows with the data
        /// it holds.
        /// </summary>
        public async Task<stringResult> OrderPhotoInsert(OrderAttachment attachment)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var stringContent = new StringContent(JsonConvert.SerializeObject(attachment), Encoding.UTF8, "application/json");
            var response = await client.PostAsync($"api/Order/Kartela/Photo",stringContent);
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<stringResult>(content);
            }
            // On failure this returns fixed texts and an empty-string payload.
            return new stringResult(false, "Server Bağlantı Hatası", "Server Erişlemedi", "");
        }
        /// <summary>
        /// Posts an OrderNote as JSON to the kartela note route. The request and fallback match
        /// OrderPhotoInsert.
        /// </summary>
        public async Task<stringResult> OrderNoteInsert(OrderNote note)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var stringContent = new StringContent(JsonConvert.SerializeObject(note), Encoding.UTF8, "application/json");
            var response = await client.PostAsync($"api/Order/Kartela/Note",stringContent);
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<stringResult>(content);
            }

            return new stringResult(false, "Server Bağlantı Hatası", "Server Erişlemedi", "");
        }
        /// <summary>
        /// Lists the notes stored for one order header. Pair it with OrderNoteInsert when you need
        /// to read back what was saved.
        /// </summary>
        public async Task<OrderNoteListResult> GetOrderNote(int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Kartela/Note/List?headerId={headerId.ToString()}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OrderNoteListResult>(content);
            }
            // The failure list is null, with two fixed texts and no status code.
            return new OrderNoteListResult(false, "Server Bağlantı Hatası", "Server Erişlemedi", null);
        }
        /// <summary>
        /// Lists the available currencies, used for order pricing.
        /// </summary>
        public async Task<ForexResultList> GetForexList()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Forex/List");
           if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<ForexResultList>(content);
            }
            return new ForexResultList(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Fetches the rate of one currency id as a decimalResult.
        /// </summary>
        public async Task<decimalResult> GetForexRate(int forexId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Forex/Rate?forexId={forexId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<decimalResult>(content);
            }
            // The fallback payload is decimal.Zero, so a rate of 0 together with a false flag
            // means the call failed, not that the rate is zero.
            return new decimalResult(false, response.StatusCode.ToString(), "Server Bağlantısı", decimal.Zero);
        }
        /// <summary>
        /// Lists the lines of an order. The id is sent under the key headerRecId.
        /// </summary>
        public async Task<OrderDetailResult> GetOrderLine(int orderHeaderId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Detail/List?headerRecId={orderHeaderId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OrderDetailResult>(content);
            }
            return new OrderDetailResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Changes an order line's quantity through a GET with every value in the query.
        /// bool.ToString sends "True" or "False", qty follows the current culture's format, and the
        /// response is deserialized as another OrderDetailResult.
        /// </summary>
        public async Task<OrderDetailResult> UpdateOrderLine(int lineId, bool varinant, decimal qty, int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Detail/Update?lineId={lineId.ToString()}&variant={varinant.ToString()}&qty={qty.ToString()}&headerId={headerId.ToString()}");
           if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OrderDetailResult>(content);
            }
            return new OrderDetailResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Deletes an order line through a GET, passing the variant flag as "True" or "False". Like
        /// UpdateOrderLine, it returns an OrderDetailResult.
        /// </summary>
        public async Task<OrderDetailResult> DeleteOrderLine(int lineId, bool variant,int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Detail/Line/Delete?lineId={lineId.ToString()}&variant={variant.ToString()}&headerId={headerId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OrderDetailResult>(content);
            }
            // This is the same fallback as GetOrderLine and UpdateOrderLine, so all three report
            // failure in one shape.
            return new OrderDetailResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);

        }
        /// <summary>
        /// Asks the server for the totals of an order header and reads them into
        /// AddOrderVariantResult, the same type InserVariantOrder returns.
        /// </summary>
        public async Task<AddOrderVariantResult> GetCalcTotals(int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Detail/Calc?headerId={headerId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<AddOrderVariantResult>(content);
            }
            return new AddOrderVariantResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Returns a bare bool parsed from the body, so the server has to answer with the JSON
        /// literal true or false. A failed call also returns false, so a caller cannot tell a
        /// server-side false from an unreachable service.
        /// </summary>
        public async Task<bool> GetProjectControl()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Project/Control");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<bool>(content);
            };
            return false;
        }
        /// <summary>
        /// A salesperson switch that works the same way as GetProjectControl: JSON true or false on
        /// success, false on any failure.
        /// </summary>
        public async Task<bool> GetSalesControl()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Salesperson/Control");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<bool>(content);
            }
            return false;
        }
        /// <summary>
        /// Lists projects and returns them in ProjectListResult.
        /// </summary>
        public async Task<ProjectListResult> GetProjectList()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Project/List");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<ProjectListResult>(content);
            }
            return new ProjectListResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Lists the waiting orders of one user, identified by userId.
        /// </summary>
        public async Task<OrderWaitListResult> GetOrderWaitList(int userId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Wait/List?userId={userId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OrderWaitListResult>(content);
            }
            return new OrderWaitListResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Lists sales employees from the user route. The request takes no parameters.
        /// </summary>
        public async Task<SalesEmployeeListResult> GetSalesEmployeeList()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/User/Employee/List");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<SalesEmployeeListResult>(content);
            }
            return new SalesEmployeeListResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Requests the PDF export of an order. The response is read as text and deserialized into
        /// OrderShareResult, so the server has to wrap the export inside a JSON object rather than
        /// send raw PDF bytes.
        /// </summary>
        public async Task<OrderShareResult> GetOrderShare(int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Export/Pdf?headerId={headerId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OrderShareResult>(content);
            }
            return new OrderShareResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Another bare bool switch, read from the Order/Order/Keyboard route. A failure returns
        /// false, the same as a server-side false.
        /// </summary>
        public async Task<bool> GetOrderBarcodeText()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Order/Keyboard");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<bool>(content);
            }
            return false;
        }
        /// <summary>
        /// Lists the completed orders of one user.
        /// </summary>
        public async Task<OrderComplateResult> GetOrderComplate(int userId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Complate/List?userId={userId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OrderComplateResult>(content);
            }
            return new OrderComplateResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// A bool switch from the numeric keyboard route, with the same false-on-failure rule as
        /// the other bool checks.
        /// </summary>
        public async Task<bool> GetOrderNumareticControl()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Keyboard/Numeric");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<bool>(content);
            }
            return false;
        }
        /// <summary>
        /// Removes variant lines matching a barcode within one order header, sent as a GET. The
        /// barkod argument is sent under the key barcode.
        /// </summary>
        public async Task<AddOrderVariantResult> DeleteOrderVarianLine(int headerId, string barkod)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Order/Variant/Line/Delete?headerId={headerId.ToString()}&barcode={barkod}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<AddOrderVariantResult>(content);
            }
            return new AddOrderVariantResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Sends the report filter as a JSON POST body rather than as query values.
        /// ReportSalesPersonDetail posts the same filter type to the detail route.
        /// </summary>
        public async Task<RpSalesPersonHeaderResult> ReportSalesPersonHeader(RprSalesPersonFilter filter)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var stringContent = new StringContent(JsonConvert.SerializeObject(filter), Encoding.UTF8, "application/json");
            var response = await client.PostAsync($"api/Report/SalesPerson/Header",stringContent);
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<RpSalesPersonHeaderResult>(content);
            }
            return new RpSalesPersonHeaderResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// The detail counterpart of ReportSalesPersonHeader. It takes the same filter and uses the
        /// same request and fallback shape.
        /// </summary>
        public async Task<RpSalesPersonDetailResult> ReportSalesPersonDetail(RprSalesPersonFilter filter)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var stringContent = new StringContent(JsonConvert.SerializeObject(filter), Encoding.UTF8, "application/json");
            var response = await client.PostAsync($"api/Report/SalesPerson/Detail", stringContent);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<RpSalesPersonDetailResult>(content);
            }
            return new RpSalesPersonDetailResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Unlike the bare bool checks above, wraps the shelf switch in boolResult, so a failure is
        /// visible through its false status flag, with the status code in the third argument.
        /// </summary>
        public async Task<boolResult> GetShelfControl()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Setting/Shelf/Control");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<boolResult>(content);
            }
            return new boolResult(false, "GetError", response.StatusCode.ToString(), false);
        }
        /// <summary>
        /// Inserts a serial-tracked product into a type 200 receipt entirely through GET query
        /// parameters. headerId is sent as ReciptRecId and warehouseLocation as
        /// warehouseInLocation.
        /// </summary>
        public async Task<SerialProductInfoResult> AddSerialProduct(int headerId, string serialCode,
            int warehouseOut, int warehouseLocation, int userId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            // From here through Get140SerialInfo, the methods add no Accept header, so the body is
            // parsed as JSON without the request having asked for JSON.
            var response = await client.GetAsync($"api/Recepit/200/Serial/Insert?ReciptRecId={headerId.ToString()}&serialCode={serialCode}&warehouseOut={warehouseOut.ToString()}&warehouseInLocation={warehouseLocation.ToString()}&userId={userId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<SerialProductInfoResult>(content);
            }
            // The fallback has "GetError" second, the status code third and a null payload.
            return new SerialProductInfoResult(false, "GetError", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Reads the serial lines of a type 200 receipt. The header id is a long here, unlike the
        /// int ids of the 134 and 140 methods.
        /// </summary>
        public async Task<_200SerialReceiptListResult> Get_200ReciptDetail(long headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            var response = await client.GetAsync($"api/Recepit/200/Serial/List?headerId={headerId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_200SerialReceiptListResult>(content);
            }
            return new _200SerialReceiptListResult(false, "GetError", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Completes a type 200 receipt with a body-less PUT and returns an intResult.
        /// </summary>
        public async Task<intResult> Get200ReciptComplate(long headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            var response = await client.PutAsync($"api/Recepit/200/Serial/Complate?headerId={headerId.ToString()}",null);
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<intResult>(content);
            }
            // On failure this returns 0 with "GetError" and the status code.
            return new intResult(false, "GetError", response.StatusCode.ToString(), 0);
        }
        /// <summary>
        /// Deletes one type 200 receipt line by its long id, using the route path exactly as
        /// written.
        /// </summary>
        public async Task<intResult> Delete200ReciptLine(long lineId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            var response = await client.DeleteAsync($"api/Recepit/200/Serail/Line/Delete?lineId={lineId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<intResult>(content);
            }
            return new intResult(false, "GetError", response.StatusCode.ToString(), 0);
        }
        /// <summary>
        /// Deletes a whole type 200 receipt by its long header id. The route shares its path prefix
        /// with Delete200ReciptLine.
        /// </summary>
        public async Task<intResult> Delete200Recipt(long headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            var response = await client.DeleteAsync($"api/Recepit/200/Serail/Delete?headerId={headerId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<intResult>(content);
            }
            return new intResult(false, "GetError", response.StatusCode.ToString(), 0);
        }
        /// <summary>
        /// Lists samples for a user. The bool type flag is sent as "True" or "False".
        /// </summary>
        public async Task<SampleListResult> GetSampleList(int userId, bool type)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            var response = await client.GetAsync($"api/Sample/List?UserId={userId.ToString()}&type={type.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<SampleListResult>(content);
            }
            return new SampleListResult(false, "GetError", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Updates one sample line through a body-less PUT, passing updateType through unchanged as
        /// an integer.
        /// </summary>
        public async Task<intResult> UpdateSampleList(int lineId, int updateType)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            var response = await client.PutAsync($"api/Sample/Update?lineId={lineId.ToString()}&updateType={updateType.ToString()}",null);
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<intResult>(content);
            }
            return new intResult(false, "GetError", response.StatusCode.ToString(), 0);
        }
        /// <summary>
        /// Lists approved samples. It takes the same parameters and result type as GetSampleList
        /// but uses the Approved route.
        /// </summary>
        public async Task<SampleListResult> GetApprovedSampleList(int userId, bool type)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            var response = await client.GetAsync($"api/Sample/List/Approved?UserId={userId.ToString()}&type={type.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<SampleListResult>(content);
            }
            return new SampleListResult(false, "GetError", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Looks up a serial code for type 140 receipts within one warehouse. accessCode comes
        /// first in the signature but second in the query.
        /// </summary>
        public async Task<SerialProductInfoResult> Get140SerialInfo(string accessCode,string serialCode,int warehouseId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            var response = await client.GetAsync($"api/Recepit/140/Serial/Info?serialCode={serialCode}&accessCode={accessCode}&warehouseId={warehouseId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<SerialProductInfoResult>(content);
            }
            return new SerialProductInfoResult(false, "GetError", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Posts the same _140ImrPost body as _140Insert, but to the serial add route, with
        /// serialId added as a query parameter, so the request carries both a body and a query
        /// value.
        /// </summary>
        public async Task<_140InsertResult> _140SetSerial(_140ImrPost _140ImrPost, int serialId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            // The JSON is built into a local variable first. The request content is otherwise the
            // same as in _140Insert.
            var jsonData = JsonConvert.SerializeObject(_140ImrPost);
            var stringContent = new StringContent(jsonData, Encoding.UTF8, "application/json");
            var response = await client.PostAsync($"api/Recepit/140/Serial/Add?serialId={serialId.ToString()}", stringContent);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_140InsertResult>(content);
            }
            return new _140InsertResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", null);
        }
        /// <summary>
        /// Deletes the type 140 serial line matching a serial code within a header, using HTTP
        /// DELETE with both values in the query. Which line matches is decided by the server.
        /// </summary>
        public async Task<_140DeleteR> _140AutoDelete(int headerId, string serialCode)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.DeleteAsync($"api/Recepit/140/Serial/Line/Delete/Auto?serialCode={serialCode}&headerId={headerId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_140DeleteR>(content);
            }
            // The fixed text is second and the status code third here, with a null payload.
            return new _140DeleteR(false, "Servis Bağlantı Hatası", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Lists the serial lines of a type 140 receipt header.
        /// </summary>
        public async Task<_140SerialListResult> List140Serial(int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Recepit/140/Serial/List?headerId={headerId.ToString()}");
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_140SerialListResult>(content);

            }
            return new _140SerialListResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Deletes a type 140 serial line by its long id and reads the response as
        /// _140SerialListResult, the same type List140Serial returns, rather than a delete result.
        /// </summary>
        public async Task<_140SerialListResult> Delete140Serial(long lineId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.DeleteAsync($"api/Recepit/140/Serial/List/Delete?lineId={lineId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_140SerialListResult>(content);
            }
            return new _140SerialListResult(false, "Servis Bağlantı Hatası", response.StatusCode.ToString(), null);
        }
        /// <summary>
        /// Completes a type 140 serial receipt. This is sent as a GET with the header id under the
        /// key HeaderId.
        /// </summary>
        public async Task<stringResult> Complate140Serial(int headerId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Recepit/140/Serial/Complate?HeaderId={headerId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<stringResult>(content);
            }
            // The payload here is null, whereas the other stringResult fallbacks use an empty
            // string, so callers reading the string should allow for both.
            return new stringResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Checks a serial for a type 17 movement between an out warehouse and an in warehouse. The
        /// barcode argument is sent under the key serialCode.
        /// </summary>
        public async Task<SerialProductInfoWithSelfResult> Get17SerialBarcode(int outWarehouse,int inWarehouse,string barcode,string accessCode)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Recepit/17/Serial/Info?outWarehouse={outWarehouse.ToString()}&inWarehouse={inWarehouse.ToString()}&serialCode={barcode}&accessCode={accessCode}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<SerialProductInfoWithSelfResult>(content);
            }
            return new SerialProductInfoWithSelfResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Updates the quantity of a type 140 serial line through a GET. qty follows the current
        /// culture's decimal format, and the response is a _DictionaryListResult.
        /// </summary>
        public async Task<_DictionaryListResult> Set140QtyUpdate(int lineId, int transId, decimal qty)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Recepit/140/Serial/UpdateQty?lineID={lineId.ToString()}&transId={transId.ToString()}&qty={qty.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<_DictionaryListResult>(content);
            }
            // The fallback follows GetUser's order: status code second, fixed text third, null
            // payload.
            return new _DictionaryListResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Lists the serial count headers that are currently active. The request takes no
        /// parameters.
        /// </summary>
        public async Task<SerialCountHeaderResult> GetActiveSerialCount()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Warehouse/Counter/Serial/Header/List/Active");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<SerialCountHeaderResult>(content);
            }
            return new SerialCountHeaderResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Looks up product details for a serial code in one warehouse, used while counting stock.
        /// </summary>
        public async Task<SerialCountProductInfoResult> GetSerialProducInfo(string serialCode, int warehouseId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Warehouse/Counter/Serial/Info?serialCode={serialCode}&warehouseId={warehouseId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<SerialCountProductInfoResult>(content);
            }
            return new SerialCountProductInfoResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Records one counted serial by posting SerialCountPost as JSON and returns an intResult.
        /// </summary>
        public async Task<intResult> InsertSerialCountDetail(SerialCountPost post)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var stringContent = new StringContent(JsonConvert.SerializeObject(post), Encoding.UTF8, "application/json");
            var response = await client.PostAsync($"api/Warehouse/Counter/Serial/Detail/Insert",stringContent);
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<intResult>(content);
            }
            // On failure this returns 0 with a false flag, with the status code second.
            return new intResult(false, response.StatusCode.ToString(), "Server Bağlantı Hatası", 0);
        }
        /// <summary>
        /// Removes a counted serial by code for a given header and user, using HTTP DELETE.
        /// </summary>
        public async Task<boolResult> DeleteSerialCounterAuto(int headerId,string serialCode,int userId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.DeleteAsync($"api/Warehouse/Counter/Serial/Detail/Delete/Auto?serialCode={serialCode}&headerId={headerId.ToString()}&userId={userId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<boolResult>(content);
            }
            // The fallback payload is false, with the fixed text second and the status code third.
            return new boolResult(false, "Servis Bağlantı Hatası", response.StatusCode.ToString(), false);
        }
        /// <summary>
        /// Lists the count details one user entered under a header, so two users counting the same
        /// header each receive only their own lines.
        /// </summary>
        public async Task<SerialCountDetailResult> GetSerialCountList(int headerId,int userId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Warehouse/Counter/Serial/Detail/List/User?headerId={headerId.ToString()}&userId={userId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<SerialCountDetailResult>(content);
            }
            return new SerialCountDetailResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", null);
        }
        /// <summary>
        /// Returns the count total for a header and user as an intResult.
        /// </summary>
        public async Task<intResult> GetSerialCountTotal(int headerId,int userId)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.GetAsync($"api/Warehouse/Counter/Serial/Detail/Total?headerId={headerId.ToString()}&userId={userId.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<intResult>(content);
            }
            // The fallback total is 0 with a false flag, so check the flag before treating 0 as a
            // real count.
            return new intResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", 0);
        }
        /// <summary>
        /// Deletes one count detail by its Id. Unlike DeleteSerialCounterAuto, it needs neither a
        /// serial code nor a user.
        /// </summary>
        public async Task<boolResult> DeleteSerialCount(int Id)
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(await getBaseUrl());
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var response = await client.DeleteAsync($"api/Warehouse/Counter/Serial/Detail/Delete?Id={Id.ToString()}");
            if(response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<boolResult>(content);
            }
            // This fallback puts the status code second and the fixed text third, the reverse of
            // DeleteSerialCounterAuto, with false as the payload.
            return new boolResult(false, response.StatusCode.ToString(), "Servise Bağlanılamadı", false);
        }

    }
}
