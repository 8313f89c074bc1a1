// Part of the back-end stand-in (stubs/MiveniaApi): swatch-card and customer orders, currencies, projects.
namespace MiveniaApi
{
    public static partial class Routes
    {
        /// <summary>A blank 1×1 PNG, the picture of a product the seed gives none.</summary>
        const string BlankPicture = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==";

        public record OrderTotals(int OrderRecId, string OrderNumber, decimal TotalQty, decimal TotalPrice, decimal TaxTotal, decimal GrandTotal);

        static OrderTotals Totals(Store s, Order o)
        {
            decimal qty = 0, price = 0, tax = 0;
            foreach (var line in o.Lines)
            {
                var amount = line.Qty * line.Price;
                qty += line.Qty;
                price += amount;
                tax += amount * (s.Item(line.ItemId)?.Vat ?? 0) / 100;
            }
            return new OrderTotals(o.RecId, o.OrderNumber, qty, Math.Round(price, 2), Math.Round(tax, 2), Math.Round(price + tax, 2));
        }

        /// <summary>The product behind a barcode: an item's barcode or code, or a variant's barcode.</summary>
        static (Item item, Variant variant) Product(Store s, string barcode)
        {
            var variant = s.Variants.FirstOrDefault(v => v.Barcode == barcode);
            var item = variant != null ? s.Item(variant.ItemId)
                : s.Items.FirstOrDefault(i => i.Barcode == barcode || string.Equals(i.Code, barcode, StringComparison.OrdinalIgnoreCase));
            return (item, variant);
        }

        static decimal PriceFor(Store s, Item item, int accountId) =>
            s.Prices.FirstOrDefault(p => p.AccountId == accountId && p.ItemId == item.RecId)?.Amount ?? item.Price;

        static object OrderLines(Store s, Order o) => o.Lines.Select(l => new
        {
            LineRecId = l.LineId,
            ItemCode = s.Item(l.ItemId)?.Code,
            Quantity = l.Qty,
            Lines = l.Variants.Select(v =>
            {
                var variant = s.Variants.First(x => x.VariantRecId == v.VariantId);
                return new { v.LineVariantId, ColorName = variant.Item1Name, Size = variant.Item2Name, VQty = v.Qty };
            }).ToList()
        }).ToList();

        static void MapOrders(WebApplication app, Store s)
        {
            Order Find(int id) => s.Orders.FirstOrDefault(o => o.RecId == id);

            app.MapGet("api/Order/Forex/List", () => Envelope.Ok(s.Forexes.Select(f => new { f.RecId, ForexName = f.Name }).ToList()));
            app.MapGet("api/Order/Forex/Rate", (int forexId) =>
            {
                var forex = s.Forexes.FirstOrDefault(f => f.RecId == forexId);
                return forex == null ? Envelope.Fail("Döviz bulunamadı", 0m) : Envelope.Ok(forex.Rate);
            });
            app.MapGet("api/Order/Project/List", () => Envelope.Ok(s.Projects.Select(p => new { ProjectId = p.RecId, ProjectName = p.Name }).ToList()));

            // Swatch-card (kartela) orders.
            app.MapGet("api/Order/Kartela/Info", (string keyword) =>
            {
                lock (s)
                {
                    var (i, _) = Product(s, keyword);
                    return i == null ? Envelope.Fail("Ürün bulunamadı")
                        : Envelope.Ok(new { i.RecId, InventoryCode = i.Code, InventoryName = i.Name, i.FComposition, i.FPus, i.FFine, i.FRawWeight, i.FRawWidth, i.FWeight, i.FWidth, i.SpecialCode, Image = i.Image ?? "" });
                }
            });
            app.MapPost("api/Order/Kartela/Add", (KartelaLine k) =>
            {
                lock (s)
                {
                    if (s.Item(k.InventoryId) == null) return Envelope.Fail("Ürün bulunamadı", 0);
                    if (k.Qty <= 0) return Envelope.Fail("Miktar sıfırdan büyük olmalı", 0);
                    var order = k.HeaderId == 0 ? null : Find(k.HeaderId);
                    if (order == null)
                    {
                        var account = s.Accounts.FirstOrDefault(a => string.Equals(a.AccCode, k.AccCode, StringComparison.OrdinalIgnoreCase));
                        order = new Order { RecId = s.NextId(), Kind = "90", Date = DateTime.Now, AccCode = k.AccCode, AccountId = account?.RecId ?? 0, WarehouseId = k.WarehouseCode, DocNo = k.DocumnentNo, Desc = k.Desc, UserId = k.UserId };
                        s.Orders.Add(order);
                    }
                    order.Lines.Add(new OrderLine { LineId = s.NextId(), ItemId = k.InventoryId, Qty = k.Qty, LineDesc = k.LineDesc, ItemOrderNo = k.ItemOrderNo, Price = s.Item(k.InventoryId).Price });
                    return Envelope.Ok(order.RecId);
                }
            });
            app.MapGet("api/Order/Kartela/Detail", (int orderHeaderId) =>
            {
                lock (s)
                {
                    var order = Find(orderHeaderId);
                    return order == null ? Envelope.Fail("Sipariş bulunamadı")
                        : Envelope.Ok(order.Lines.Select(l => new { l.LineId, InventoryCode = s.Item(l.ItemId).Code, InventoryDesc = s.Item(l.ItemId).Name, l.Qty }).ToList());
                }
            });
            app.MapPut("api/Order/Kartela/Update", (int lineId, string qty) =>
            {
                lock (s)
                {
                    var line = s.Orders.SelectMany(o => o.Lines).FirstOrDefault(l => l.LineId == lineId);
                    var value = Dec(qty);
                    if (line == null) return Envelope.Fail("Satır bulunamadı", 0);
                    if (value <= 0) return Envelope.Fail("Miktar sıfırdan büyük olmalı", 0);
                    line.Qty = value;
                    return Envelope.Ok(lineId);
                }
            });
            app.MapDelete("api/Order/Kartela/Line/Delete", (int lineId) =>
            {
                lock (s)
                {
                    var order = s.Orders.FirstOrDefault(o => o.Lines.Any(l => l.LineId == lineId));
                    if (order == null) return Envelope.Fail("Satır bulunamadı", 0);
                    order.Lines.RemoveAll(l => l.LineId == lineId);
                    return Envelope.Ok(lineId);
                }
            });
            app.MapPut("api/Order/Kartela/Complate", (int headerId) =>
            {
                lock (s)
                {
                    var order = Find(headerId);
                    if (order == null || order.Lines.Count == 0) return Envelope.Fail("Sipariş bulunamadı", "");
                    order.OrderNumber ??= s.NextNumber(order.Kind);
                    order.Completed = true;
                    return Envelope.Ok(order.OrderNumber);
                }
            });
            app.MapDelete("api/Order/Kartela/Delete", (int headerId) =>
            {
                lock (s) return s.Orders.RemoveAll(o => o.RecId == headerId) == 0 ? Envelope.Fail("Sipariş bulunamadı", 0) : Envelope.Ok(headerId);
            });
            app.MapPost("api/Order/Kartela/Photo", (Attachment a) =>
            {
                lock (s)
                {
                    var order = Find(a.HeaderId);
                    if (order == null || a.Photo == null || a.Photo.Length == 0) return Envelope.Fail("Fotoğraf kaydedilemedi", "");
                    order.Photos.Add(a.Photo);
                    return Envelope.Ok(order.Photos.Count.ToString());
                }
            });
            app.MapPost("api/Order/Kartela/Note", (OrderNoteLine n) =>
            {
                lock (s)
                {
                    var order = Find(n.HeaderId);
                    if (order == null || string.IsNullOrEmpty(n.Note)) return Envelope.Fail("Not kaydedilemedi", "");
                    order.Notes.Add(n);
                    return Envelope.Ok(order.Notes.Count.ToString());
                }
            });
            app.MapGet("api/Order/Kartela/Note/List", (int headerId) =>
            {
                lock (s)
                {
                    var order = Find(headerId);
                    return order == null ? Envelope.Fail("Sipariş bulunamadı") : Envelope.Ok(order.Notes.ToList());
                }
            });

            // Customer (variant) orders.
            app.MapGet("api/Order/Varinant/GetProduct", (string barcode, int currAccId, int header) =>
            {
                lock (s)
                {
                    var (item, variant) = Product(s, barcode);
                    if (item == null) return Envelope.Fail("Ürün bulunamadı: " + barcode);
                    var variants = s.Variants.Where(v => v.ItemId == item.RecId).ToList();
                    var onOrder = Find(header)?.Lines.Where(l => l.ItemId == item.RecId).Sum(l => l.Qty) ?? 0;
                    return Envelope.Ok(new
                    {
                        item.RecId, InventoryCode = item.Code, InventoryName = item.Name, Barcode = variant?.Barcode ?? item.Barcode,
                        item.Stock, item.StockControl, item.PackageQty, item.ChangePrice, item.PsfPrice,
                        Price = PriceFor(s, item, currAccId), OrderQty = onOrder, Images = string.IsNullOrEmpty(item.Image) ? BlankPicture : item.Image,
                        HasVariant = variants.Count > 0, ItemCount = variant != null ? 1 : variants.Count,
                        Colors = variant?.Item1Name ?? string.Join(", ", variants.Select(v => v.Item1Name).Distinct()),
                        Sizes = variant?.Item2Name ?? string.Join(", ", variants.Select(v => v.Item2Name).Distinct()),
                        VariantList = (variant != null ? new List<Variant> { variant } : variants).Select(v => new
                        {
                            v.VariantRecId, v.VariantCard1Code, v.VariantCard2Code, v.Item1Code, v.Item1Name, v.Item2Code, v.Item2Name, v.InLotQty, Qty = 0m
                        }).ToList()
                    });
                }
            });
            app.MapPost("api/Order/Variant/Add", (OrderPost p) =>
            {
                lock (s)
                {
                    var item = s.Item(p.OrderLinePost?.ItemRecId ?? 0);
                    if (item == null) return Envelope.Fail("Kayıt Başarısız", "Ürün bulunamadı");
                    var posts = p.OrderLinePost.OrderLineVariantPosts?.Where(v => v.Qty > 0).ToList() ?? new();
                    var qty = posts.Count > 0 ? posts.Sum(v => v.Qty) : p.OrderLinePost.Qty;
                    if (qty <= 0) return Envelope.Fail("Kayıt Başarısız", "Miktar sıfırdan büyük olmalı");
                    var order = p.HeaderRecId == 0 ? null : Find(p.HeaderRecId);
                    if (order == null)
                    {
                        order = new Order
                        {
                            RecId = s.NextId(), Kind = "136", Date = DateTime.Now, AccountId = p.CurrentId, AccCode = s.Account(p.CurrentId)?.AccCode,
                            AdressId = p.AdressId, ShipmentAccountId = p.ShipmentCurrentId, ShipmentAdressId = p.ShipmentAdressId,
                            WarehouseId = p.WarehouseId, ForexId = p.ForexId, ForexRate = p.ForexRate, Desc = p.OrderHeaderDesc,
                            UserId = p.UserId, ProjectId = p.ProjectId, EmployeeId = p.EmployeeId
                        };
                        order.OrderNumber = s.NextNumber(order.Kind);
                        s.Orders.Add(order);
                    }
                    order.Lines.Add(new OrderLine
                    {
                        LineId = s.NextId(), ItemId = item.RecId, Qty = qty, Price = p.OrderLinePost.Price, LineDesc = p.OrderLinePost.LineDesc,
                        ItemOrderNo = p.OrderLinePost.ItemOrderNo,
                        Variants = posts.Select(v => new OrderVariantLine { LineVariantId = s.NextId(), VariantId = v.VariantId, Qty = v.Qty }).ToList()
                    });
                    return Envelope.Ok(Totals(s, order));
                }
            });
            app.MapGet("api/Order/Detail/Calc", (int headerId) =>
            {
                lock (s)
                {
                    var order = Find(headerId);
                    return order == null ? Envelope.Fail("Sipariş bulunamadı") : Envelope.Ok(Totals(s, order));
                }
            });
            app.MapGet("api/Order/Detail/List", (int headerRecId) =>
            {
                lock (s)
                {
                    var order = Find(headerRecId);
                    return order == null ? Envelope.Fail("Sipariş bulunamadı") : Envelope.Ok(OrderLines(s, order));
                }
            });
            app.MapGet("api/Order/Detail/Update", (int lineId, bool variant, string qty, int headerId) =>
            {
                lock (s)
                {
                    var order = Find(headerId);
                    var value = Dec(qty);
                    if (order == null) return Envelope.Fail("Sipariş bulunamadı");
                    if (value <= 0) return Envelope.Fail("Miktar sıfırdan büyük olmalı");
                    var line = variant ? order.Lines.FirstOrDefault(l => l.Variants.Any(v => v.LineVariantId == lineId)) : order.Lines.FirstOrDefault(l => l.LineId == lineId);
                    if (line == null) return Envelope.Fail("Satır bulunamadı");
                    if (variant)
                    {
                        line.Variants.First(v => v.LineVariantId == lineId).Qty = value;
                        line.Qty = line.Variants.Sum(v => v.Qty);
                    }
                    else line.Qty = value;
                    return Envelope.Ok(OrderLines(s, order));
                }
            });
            app.MapGet("api/Order/Detail/Line/Delete", (int lineId, bool variant, int headerId) =>
            {
                lock (s)
                {
                    var order = Find(headerId);
                    if (order == null) return Envelope.Fail("Sipariş bulunamadı");
                    var line = variant ? order.Lines.FirstOrDefault(l => l.Variants.Any(v => v.LineVariantId == lineId)) : order.Lines.FirstOrDefault(l => l.LineId == lineId);
                    if (line == null) return Envelope.Fail("Satır bulunamadı");
                    if (variant)
                    {
                        line.Variants.RemoveAll(v => v.LineVariantId == lineId);
                        line.Qty = line.Variants.Sum(v => v.Qty);
                    }
                    if (!variant || line.Variants.Count == 0) order.Lines.Remove(line);
                    return Envelope.Ok(OrderLines(s, order));
                }
            });
            app.MapGet("api/Order/Variant/Line/Delete", (int headerId, string barcode) =>
            {
                lock (s)
                {
                    var order = Find(headerId);
                    var (item, variant) = Product(s, barcode);
                    if (order == null || item == null) return Envelope.Fail("Silme Başarısız", "Ürün siparişte bulunamadı");
                    int removed;
                    if (variant != null)
                    {
                        var lines = order.Lines.Where(l => l.Variants.Any(v => v.VariantId == variant.VariantRecId)).ToList();
                        removed = lines.Sum(l => l.Variants.RemoveAll(v => v.VariantId == variant.VariantRecId));
                        lines.ForEach(l => l.Qty = l.Variants.Sum(v => v.Qty));
                        order.Lines.RemoveAll(l => lines.Contains(l) && l.Variants.Count == 0);
                    }
                    else removed = order.Lines.RemoveAll(l => l.ItemId == item.RecId);
                    return removed == 0 ? Envelope.Fail("Silme Başarısız", "Ürün siparişte bulunamadı") : Envelope.Ok(Totals(s, order));
                }
            });
            app.MapDelete("api/Order/Variant/Delete", (int headerId) =>
            {
                lock (s) return s.Orders.RemoveAll(o => o.RecId == headerId && !o.Completed) == 0 ? Envelope.Fail("Sipariş bulunamadı", "") : Envelope.Ok(headerId.ToString());
            });
            app.MapGet("api/Order/Variant/Complate", (int headerId) =>
            {
                lock (s)
                {
                    var order = Find(headerId);
                    if (order == null || order.Lines.Count == 0) return Envelope.Fail("Sipariş bulunamadı", "");
                    order.Completed = true;
                    return Envelope.Ok(order.OrderNumber);
                }
            });
            app.MapGet("api/Order/Wait/List", (int userId) =>
            {
                lock (s)
                    return Envelope.Ok(s.Orders.Where(o => o.Kind == "136" && !o.Completed && o.UserId == userId).Select(o => new
                    {
                        HeaderId = o.RecId, o.OrderNumber, CurrAccId = o.AccountId, CurrAccName = s.Account(o.AccountId)?.AccDesc, CurrAccAdress = o.AdressId,
                        SubCurrAccId = o.ShipmentAccountId, SubAccName = s.Account(o.ShipmentAccountId)?.AccDesc ?? "", SubCurrAccAdress = o.ShipmentAdressId,
                        Warehouse = o.WarehouseId, SelectForex = o.ForexId, SelectForexRate = o.ForexRate, o.ProjectId
                    }).ToList());
            });
            app.MapGet("api/Order/Complate/List", (int userId) =>
            {
                lock (s)
                    return Envelope.Ok(s.Orders.Where(o => o.Kind == "136" && o.Completed && o.UserId == userId).Select(o =>
                    {
                        var account = s.Account(o.AccountId);
                        return new
                        {
                            HeaderId = o.RecId, o.OrderNumber, o.AccountId, AccountName = account?.AccDesc?.ToUpper(), AccountAdressId = o.AdressId,
                            SubAccId = o.ShipmentAccountId, SubAccountName = s.Account(o.ShipmentAccountId)?.AccDesc ?? "", SubAccountAdressId = o.ShipmentAdressId,
                            o.WarehouseId, o.ForexId, o.ForexRate, o.ProjectId, Dist = account?.InvoiceDist, CityName = account?.InvoiceCity, SubTotal = Totals(s, o).TotalPrice
                        };
                    }).ToList());
            });
            app.MapGet("api/Order/Export/Pdf", (int headerId, HttpRequest request) =>
            {
                lock (s)
                {
                    var order = Find(headerId);
                    if (order == null || order.Lines.Count == 0) return Envelope.Fail("Sipariş bulunamadı");
                    return Envelope.Ok(new { TinyUrl = $"{request.Scheme}://{request.Host}/pdf/{order.RecId}.pdf" });
                }
            });
            app.MapGet("pdf/{id:int}.pdf", (int id) =>
            {
                lock (s)
                {
                    var order = Find(id);
                    return order == null ? Results.NotFound() : Results.File(OrderPdf.Write(s, order, Totals(s, order)), "application/pdf", $"{order.OrderNumber}.pdf");
                }
            });
        }

        public record KartelaLine(int HeaderId, string AccCode, int WarehouseCode, string DocumnentNo, string Desc, int InventoryId, decimal Qty, string LineDesc, int ItemOrderNo, int UserId);
        public record Attachment(int HeaderId, int UserId, byte[] Photo);
        public record OrderPost(int HeaderRecId, int CurrentId, int AdressId, int ShipmentCurrentId, int ShipmentAdressId, int WarehouseId, int ForexId,
            decimal ForexRate, string OrderHeaderDesc, int UserId, int ProjectId, int EmployeeId, LinePost OrderLinePost);
        public record LinePost(int ItemRecId, string ItemCode, decimal Price, decimal Qty, string LineDesc, int ItemOrderNo, List<VariantPost> OrderLineVariantPosts);
        public record VariantPost(int VariantId, decimal Qty);
    }
}
