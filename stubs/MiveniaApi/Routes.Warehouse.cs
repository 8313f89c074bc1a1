// Part of the back-end stand-in (stubs/MiveniaApi): warehouses, shelves, 140/134 slips by lot, work orders.
namespace MiveniaApi
{
    public static partial class Routes
    {
        /// <summary>A lot from its label barcode IMRI{RecId}.</summary>
        static Lot LotOf(Store s, string barcode) =>
            barcode != null && barcode.StartsWith("IMRI", StringComparison.OrdinalIgnoreCase) && int.TryParse(barcode.Substring(4), out var id)
                ? s.Lots.FirstOrDefault(l => l.RecId == id) : null;

        static object LotRow(Store s, Lot l)
        {
            var item = s.Item(l.ItemId);
            return new
            {
                l.RecId, RndId = l.RecId, InvertoryId = item.RecId, ItemCode = item.Code, ItemDesc = item.Name, ReceiptType = 0, VariantId = 0,
                l.ColorName, item.UnitName, l.WeightQty, l.DyeWidth, l.KiloQty, l.TopQty, l.PartyNo, l.OldQty
            };
        }

        /// <summary>Puts a line's quantity and rolls back on its lot and its allocations back on the work orders.</summary>
        static void Restore(Store s, SlipLine line)
        {
            var lot = s.Lots.FirstOrDefault(l => l.RecId == line.LotId);
            if (lot != null)
            {
                lot.KiloQty += line.Qty;
                lot.TopQty += line.Rolls;
            }
            foreach (var (id, qty) in line.WorkOrders)
            {
                var order = s.WorkOrders.FirstOrDefault(w => w.RecId == id);
                if (order != null) order.Qty += qty;
            }
        }

        static void MapWarehouse(WebApplication app, Store s)
        {
            app.MapGet("api/Warehouse/List", () =>
            {
                lock (s) return Envelope.Ok(s.Warehouses.ToList());
            });
            app.MapGet("api/Warehouse/Location/List", (int warehouseId) =>
            {
                lock (s) return Envelope.Ok(s.Shelves.Where(x => x.WarehouseId == warehouseId)
                    .Select(x => new { x.RecId, WarehouseCodeIdx = x.WarehouseId, x.LocationCode, x.Exlaption }).ToList());
            });
            app.MapGet("api/Recepit/134/SubType/List", () =>
                Envelope.Ok(s.SubTypes.Select(t => new { SubType = t.RecId, SubTypeName = t.Name, GrossNet = 0 }).ToList()));

            object LookUp(string barcode, string kind)
            {
                lock (s)
                {
                    var lot = LotOf(s, barcode);
                    if (lot == null) return Envelope.Fail("Barkod bulunamadı: " + barcode);
                    if (!string.Equals(s.Item(lot.ItemId).MaterialKind, kind, StringComparison.OrdinalIgnoreCase)) return Envelope.Fail("Malzeme türü uyuşmuyor");
                    if (lot.KiloQty <= 0) return Envelope.Fail("Lotta miktar kalmadı");
                    return Envelope.Ok(LotRow(s, lot));
                }
            }
            app.MapGet("api/Recepit/140/ImrBarcode", (string imrBarcode, string accCode) => LookUp(imrBarcode, accCode));
            app.MapGet("api/Recepit/134/ImrBarcode", (string imrBarcode, string accessCode) => LookUp(imrBarcode, accessCode));

            object Insert(string kind, LotPost p)
            {
                lock (s)
                {
                    var lot = s.Lots.FirstOrDefault(l => l.RecId == p.lineId);
                    if (lot == null) return Envelope.Fail("Lot bulunamadı");
                    if (p.Qty <= 0 || p.Qty > lot.KiloQty || p.PackegedQty > lot.TopQty) return Envelope.Fail("Miktar Yetersiz: lotta kalan " + lot.KiloQty.ToString("0.##"));
                    var slip = p.headerId == 0 ? null : s.Slips.FirstOrDefault(x => x.RecId == p.headerId && x.Kind == kind);
                    if (slip == null)
                    {
                        slip = new Slip
                        {
                            RecId = s.NextId(), Kind = kind, ReceiptNumber = s.NextNumber(kind), WarehouseId = p.WarehouseId, AccCode = p.AccCode,
                            DocumnetNo = p.DocumnetNo, AccessCode = p.AccessCode, SubType = p.SubType, UserId = p.UserId
                        };
                        s.Slips.Add(slip);
                    }
                    var line = new SlipLine { LineId = s.NextId(), LotId = lot.RecId, ItemId = lot.ItemId, Qty = p.Qty, Rolls = p.PackegedQty, ShelfId = p.WarehouseLocationId, PartyNo = p.PartyNo ?? lot.PartyNo, ItemOrderNo = p.ItemOrderNo };
                    var left = p.Qty;
                    foreach (var pick in p.SelectWorkOrder ?? new List<Pick>())
                    {
                        var order = s.WorkOrders.FirstOrDefault(w => w.RecId == pick.RecId && w.ItemId == lot.ItemId);
                        var qty = Math.Min(Math.Min(pick.NewQty, left), order?.Qty ?? 0);
                        if (qty <= 0) continue;
                        order.Qty -= qty;
                        left -= qty;
                        line.WorkOrders[order.RecId] = qty;
                    }
                    lot.KiloQty -= p.Qty;
                    lot.TopQty -= p.PackegedQty;
                    slip.Lines.Add(line);
                    return Envelope.Ok(new { slip.RecId, slip.ReceiptNumber, line.LineId, TransLineId = line.LineId });
                }
            }
            app.MapPost("api/Recepit/140/Add", (LotPost p) => Insert("140", p));
            app.MapPost("api/Recepit/134/Add", (LotPost p) => Insert("134", p));

            app.MapGet("api/Recepit/140/Detail", (int headerId) =>
            {
                lock (s)
                {
                    var slip = s.Slips.FirstOrDefault(x => x.RecId == headerId && x.Kind == "140");
                    if (slip == null || slip.Lines.Count == 0) return Envelope.Fail("Fişte satır bulunamadı");
                    return Envelope.Ok(slip.Lines.Select(l =>
                    {
                        var item = s.Item(l.ItemId);
                        return new { RecId = l.LineId, InvertoryId = item.RecId, ItemCode = item.Code, ItemDesc = item.Name, KiloQty = l.Qty, TopQty = l.Rolls, l.PartyNo };
                    }).ToList());
                }
            });
            app.MapPut("api/Recepit/140/Line/Update", (LinePut p) =>
            {
                lock (s)
                {
                    var line = s.Slips.SelectMany(x => x.Lines).FirstOrDefault(l => l.LineId == p.lineId);
                    if (line == null) return Envelope.Fail("Satır bulunamadı", false);
                    var lot = s.Lots.First(l => l.RecId == line.LotId);
                    if (p.Qty <= 0 || p.Qty > lot.KiloQty + line.Qty || p.PackegedQty > lot.TopQty + line.Rolls)
                        return Envelope.Fail("Miktar Yetersiz: lotta kalan " + (lot.KiloQty + line.Qty).ToString("0.##"), false);
                    lot.KiloQty += line.Qty - p.Qty;
                    lot.TopQty += line.Rolls - (int)p.PackegedQty;
                    line.Qty = p.Qty;
                    line.Rolls = (int)p.PackegedQty;
                    return Envelope.Ok(true);
                }
            });
            app.MapDelete("api/Recepit/140/Line/Delete", (int lineId) =>
            {
                lock (s)
                {
                    var slip = s.Slips.FirstOrDefault(x => x.Lines.Any(l => l.LineId == lineId));
                    if (slip == null) return Envelope.Fail("Silme İşleminde Hata", 0);
                    var line = slip.Lines.First(l => l.LineId == lineId);
                    Restore(s, line);
                    slip.Lines.Remove(line);
                    return Envelope.Ok(1);
                }
            });
            object DeleteHeader(string kind, int headerId)
            {
                lock (s)
                {
                    var slip = s.Slips.FirstOrDefault(x => x.RecId == headerId && x.Kind == kind);
                    if (slip == null) return Envelope.Fail("Fiş bulunamadı", 0);
                    slip.Lines.ForEach(l => Restore(s, l));
                    s.Slips.Remove(slip);
                    return Envelope.Ok(slip.Lines.Count);
                }
            }
            app.MapDelete("api/Recepit/140/Delete", (int headerId) => DeleteHeader("140", headerId));
            app.MapDelete("api/Recepit/134/Delete", (int headerId) => DeleteHeader("134", headerId));

            app.MapGet("api/Recepit/WorkOrder/List", (int inventroyId, int reciptItemId) =>
            {
                lock (s)
                {
                    return Envelope.Ok(s.WorkOrders.Where(w => w.ItemId == inventroyId && w.Qty > 0)
                        .Select(w => new { w.RecId, w.OrderNo, InventoryId = w.ItemId, w.ModelName, w.Variant1, w.Variant2, w.Variant1Name, w.Qty, NewQty = 0m }).ToList());
                }
            });
        }

        public record Pick(int RecId, decimal NewQty);
        public record LotPost(int lineId, int headerId, int PackegedQty, string DocumnetNo, decimal Qty, int WarehouseId, int WarehouseLocationId,
            string AccessCode, string PartyNo, string AccCode, int ItemOrderNo, int UserId, short SubType, List<Pick> SelectWorkOrder);
        public record LinePut(int lineId, decimal Qty, decimal PackegedQty);
    }
}
