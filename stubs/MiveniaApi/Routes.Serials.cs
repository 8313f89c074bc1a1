// Part of the back-end stand-in (stubs/MiveniaApi): 140 by serial, 17 and 200 serial slips, serial counts.
namespace MiveniaApi
{
    public static partial class Routes
    {
        static Serial SerialOf(Store s, string code) => s.Serials.FirstOrDefault(x => string.Equals(x.SerialCode, code?.Trim(), StringComparison.OrdinalIgnoreCase));

        /// <summary>True when the serial is on an open slip (other than the one given) or would be counted twice.</summary>
        static bool OnOpenSlip(Store s, Serial serial, int exceptSlip = 0) =>
            s.Slips.Any(x => !x.Completed && x.RecId != exceptSlip && (x.Kind == "140S" || x.Kind == "200") && x.Lines.Any(l => l.SerialId == serial.SerialId));

        static object SerialInfo(Store s, Serial x, Slip slip = null)
        {
            var item = s.Item(x.ItemId);
            return new
            {
                RecId = slip?.RecId ?? 0, ReciptNumber = slip?.ReceiptNumber ?? "", x.SerialId, x.SerialCode, x.PartyNo, InventoryId = item.RecId,
                InventoryCode = item.Code, InventoryName = item.Name, x.ColorName, x.Qty, item.UnitName, WarehouseInName = s.Warehouse(x.WarehouseId)?.Name,
                WarehouseInLocation = x.ShelfId, WarehouseInLocationName = s.Shelf(x.ShelfId)?.Exlaption ?? ""
            };
        }

        static object SerialLines(Store s, Slip slip) => slip.Lines.Select(l =>
        {
            var x = s.Serials.First(v => v.SerialId == l.SerialId);
            var item = s.Item(x.ItemId);
            return new { LineId = (long)l.LineId, SerialId = (long)x.SerialId, x.SerialCode, ItemCode = item.Code, ItemName = item.Name, x.ColorCode, x.ColorName, l.Qty };
        }).ToList();

        static void MapSerials(WebApplication app, Store s)
        {
            Slip Open(string kind, int id) => s.Slips.FirstOrDefault(x => x.RecId == id && x.Kind == kind && !x.Completed);

            // 140 production issue by serial.
            app.MapGet("api/Recepit/140/Serial/Info", (string serialCode, string accessCode, int warehouseId) =>
            {
                lock (s)
                {
                    var x = SerialOf(s, serialCode);
                    if (x == null) return Envelope.Fail("Seri bulunamadı: " + serialCode);
                    if (x.WarehouseId != warehouseId || x.Qty <= 0) return Envelope.Fail("Seri bu depoda değil");
                    if (!string.Equals(s.Item(x.ItemId).MaterialKind, accessCode, StringComparison.OrdinalIgnoreCase)) return Envelope.Fail("Malzeme türü uyuşmuyor");
                    if (OnOpenSlip(s, x)) return Envelope.Fail("Seri açık bir fişte zaten var");
                    return Envelope.Ok(SerialInfo(s, x));
                }
            });
            app.MapPost("api/Recepit/140/Serial/Add", (int serialId, LotPost p) =>
            {
                lock (s)
                {
                    var x = s.Serials.FirstOrDefault(v => v.SerialId == serialId);
                    if (x == null) return Envelope.Fail("Seri bulunamadı");
                    var slip = p.headerId == 0 ? null : Open("140S", p.headerId);
                    if (slip != null && slip.Lines.Any(l => l.SerialId == serialId)) return Envelope.Fail("Seri bu fişte zaten var");
                    if (OnOpenSlip(s, x, slip?.RecId ?? 0)) return Envelope.Fail("Seri başka bir açık fişte");
                    if (p.Qty <= 0 || p.Qty > x.Qty) return Envelope.Fail("Miktar Yetersiz");
                    if (slip == null)
                    {
                        slip = new Slip { RecId = s.NextId(), Kind = "140S", ReceiptNumber = s.NextNumber("140S"), WarehouseId = p.WarehouseId, AccCode = p.AccCode, DocumnetNo = p.DocumnetNo, AccessCode = p.AccessCode, UserId = p.UserId };
                        s.Slips.Add(slip);
                    }
                    var line = new SlipLine { LineId = s.NextId(), TransLineId = s.NextId(), SerialId = serialId, ItemId = x.ItemId, Qty = p.Qty, ShelfId = x.ShelfId, ItemOrderNo = p.ItemOrderNo };
                    slip.Lines.Add(line);
                    return Envelope.Ok(new { slip.RecId, slip.ReceiptNumber, line.LineId, line.TransLineId });
                }
            });
            app.MapDelete("api/Recepit/140/Serial/Line/Delete/Auto", (string serialCode, int headerId) =>
            {
                lock (s)
                {
                    var slip = Open("140S", headerId);
                    var x = SerialOf(s, serialCode);
                    var line = x == null ? null : slip?.Lines.FirstOrDefault(l => l.SerialId == x.SerialId);
                    if (line == null) return Envelope.Fail("Seri bu fişte bulunamadı");
                    slip.Lines.Remove(line);
                    return Envelope.Ok(new { x.SerialCode, line.Qty });
                }
            });
            app.MapGet("api/Recepit/140/Serial/List", (int headerId) =>
            {
                lock (s)
                {
                    var slip = s.Slips.FirstOrDefault(x => x.RecId == headerId && x.Kind == "140S");
                    return slip == null ? Envelope.Fail("Fiş bulunamadı") : Envelope.Ok(SerialLines(s, slip));
                }
            });
            app.MapDelete("api/Recepit/140/Serial/List/Delete", (long lineId) =>
            {
                lock (s)
                {
                    var slip = s.Slips.FirstOrDefault(x => x.Kind == "140S" && !x.Completed && x.Lines.Any(l => l.LineId == lineId));
                    if (slip == null) return Envelope.Fail("Satır bulunamadı");
                    slip.Lines.RemoveAll(l => l.LineId == lineId);
                    return Envelope.Ok(SerialLines(s, slip));
                }
            });
            app.MapGet("api/Recepit/140/Serial/UpdateQty", (int lineId, int transId, string qty) =>
            {
                lock (s)
                {
                    var slip = s.Slips.FirstOrDefault(x => x.Kind == "140S" && !x.Completed && x.Lines.Any(l => l.LineId == lineId && l.TransLineId == transId));
                    if (slip == null) return Envelope.Fail("Satır bulunamadı");
                    var line = slip.Lines.First(l => l.LineId == lineId);
                    var value = Dec(qty);
                    if (value <= 0 || value > s.Serials.First(x => x.SerialId == line.SerialId).Qty) return Envelope.Fail("Miktar seri miktarından büyük olamaz");
                    line.Qty = value;
                    return Envelope.Ok(new List<Dictionary<string, decimal>> { new() { ["TotalQty"] = slip.Lines.Sum(l => l.Qty), ["TotalCount"] = slip.Lines.Count } });
                }
            });
            app.MapGet("api/Recepit/140/Serial/Complate", (int headerId) =>
            {
                lock (s)
                {
                    var slip = Open("140S", headerId);
                    if (slip == null || slip.Lines.Count == 0) return Envelope.Fail("Fiş bulunamadı", "");
                    foreach (var line in slip.Lines)
                    {
                        var x = s.Serials.First(v => v.SerialId == line.SerialId);
                        x.Qty -= line.Qty;
                        if (x.Qty <= 0) { x.WarehouseId = 0; x.ShelfId = 0; }
                    }
                    slip.Completed = true;
                    return Envelope.Ok(slip.ReceiptNumber);
                }
            });

            // 17 transfer: a serial in the out warehouse with the shelves it can leave from.
            app.MapGet("api/Recepit/17/Serial/Info", (int outWarehouse, int inWarehouse, string serialCode, string accessCode) =>
            {
                lock (s)
                {
                    var x = SerialOf(s, serialCode);
                    if (x == null || x.WarehouseId != outWarehouse || x.Qty <= 0) return Envelope.Fail("Seri çıkış deposunda bulunamadı");
                    if (!string.Equals(s.Item(x.ItemId).MaterialKind, accessCode, StringComparison.OrdinalIgnoreCase)) return Envelope.Fail("Malzeme türü uyuşmuyor");
                    var item = s.Item(x.ItemId);
                    return Envelope.Ok(new
                    {
                        RecId = 0L, x.SerialId, ReciptNumber = "", x.SerialCode, x.PartyNo, InventoryCode = item.Code, InventoryName = item.Name, InventoryId = item.RecId,
                        InventoryItemId = item.RecId, item.UnitId, TaxCode = (int)item.Vat, x.ColorName, x.Qty, item.UnitName, InWarhouse = inWarehouse,
                        OutWarehouse = outWarehouse, OutWarehouseName = s.Warehouse(outWarehouse)?.Name, InWarehouseName = s.Warehouse(inWarehouse)?.Name,
                        InWarehouseLocation = 0, InWarehouseLocationName = "",
                        Shelfs = s.Shelves.Where(h => h.RecId == x.ShelfId).Select(h => new { OutWarehouseLocation = h.RecId, OutWarehouseLocationName = h.Exlaption }).ToList()
                    });
                }
            });

            // 200 shelf-to-shelf moves: a serial's shelf changes when it joins the slip.
            app.MapGet("api/Recepit/200/Serial/Insert", (int reciptRecId, string serialCode, int warehouseOut, int warehouseInLocation, int userId) =>
            {
                lock (s)
                {
                    var shelf = s.Shelf(warehouseInLocation);
                    if (shelf == null || shelf.WarehouseId != warehouseOut) return Envelope.Fail("Hedef raf seçilmedi");
                    var x = SerialOf(s, serialCode);
                    if (x == null || x.WarehouseId != warehouseOut) return Envelope.Fail("Seri bu depoda bulunamadı: " + serialCode);
                    var slip = reciptRecId == 0 ? null : Open("200", (int)reciptRecId);
                    if (slip != null && slip.Lines.Any(l => l.SerialId == x.SerialId)) return Envelope.Fail("Seri bu fişte zaten var");
                    if (OnOpenSlip(s, x, slip?.RecId ?? 0)) return Envelope.Fail("Seri başka bir açık fişte");
                    if (x.ShelfId == shelf.RecId) return Envelope.Fail("Seri zaten bu rafta");
                    if (slip == null)
                    {
                        slip = new Slip { RecId = s.NextId(), Kind = "200", ReceiptNumber = s.NextNumber("200"), WarehouseId = warehouseOut, UserId = userId };
                        s.Slips.Add(slip);
                    }
                    var info = SerialInfo(s, x, slip);
                    slip.Lines.Add(new SlipLine { LineId = s.NextId(), SerialId = x.SerialId, ItemId = x.ItemId, Qty = x.Qty, ShelfId = x.ShelfId, ToShelfId = shelf.RecId });
                    x.ShelfId = shelf.RecId;
                    return Envelope.Ok(info);
                }
            });
            app.MapGet("api/Recepit/200/Serial/List", (long headerId) =>
            {
                lock (s)
                {
                    var slip = s.Slips.FirstOrDefault(x => x.RecId == headerId && x.Kind == "200");
                    if (slip == null) return Envelope.Fail("Fiş bulunamadı");
                    return Envelope.Ok(slip.Lines.Select(l =>
                    {
                        var x = s.Serials.First(v => v.SerialId == l.SerialId);
                        var item = s.Item(x.ItemId);
                        return new
                        {
                            HeaderRecId = slip.RecId, l.LineId, InventroyCode = item.Code, x.SerialCode, InventoryName = item.Name, Variant1Name = x.ColorName,
                            WarehouseOutName = s.Warehouse(slip.WarehouseId)?.Name, WarehouseLocationOutName = s.Shelf(l.ShelfId)?.Exlaption, WarehouseLocationInName = s.Shelf(l.ToShelfId)?.Exlaption
                        };
                    }).ToList());
                }
            });
            app.MapPut("api/Recepit/200/Serial/Complate", (long headerId) =>
            {
                lock (s)
                {
                    var slip = Open("200", (int)headerId);
                    if (slip == null || slip.Lines.Count == 0) return Envelope.Fail("Fiş bulunamadı", 0);
                    slip.Completed = true;
                    return Envelope.Ok(slip.RecId);
                }
            });
            void Undo(SlipLine l) => s.Serials.First(v => v.SerialId == l.SerialId).ShelfId = l.ShelfId;
            app.MapDelete("api/Recepit/200/Serail/Line/Delete", (long lineId) =>
            {
                lock (s)
                {
                    var slip = s.Slips.FirstOrDefault(x => x.Kind == "200" && !x.Completed && x.Lines.Any(l => l.LineId == lineId));
                    if (slip == null) return Envelope.Fail("Satır bulunamadı", 0);
                    var line = slip.Lines.First(l => l.LineId == lineId);
                    Undo(line);
                    slip.Lines.Remove(line);
                    return Envelope.Ok(slip.Lines.Count);
                }
            });
            app.MapDelete("api/Recepit/200/Serail/Delete", (long headerId) =>
            {
                lock (s)
                {
                    var slip = Open("200", (int)headerId);
                    if (slip == null) return Envelope.Fail("Fiş bulunamadı", 0);
                    slip.Lines.ForEach(Undo);
                    s.Slips.Remove(slip);
                    return Envelope.Ok(slip.RecId);
                }
            });

            // Serial stock counts.
            Count ActiveCount(int id) => s.Counts.FirstOrDefault(c => c.Id == id && c.Active);
            app.MapGet("api/Warehouse/Counter/Serial/Header/List/Active", () =>
            {
                lock (s) return Envelope.Ok(s.Counts.Where(c => c.Active).Select(c => new { c.Id, c.CountNo, c.WarehouseCode }).ToList());
            });
            app.MapGet("api/Warehouse/Counter/Serial/Info", (string serialCode, int warehouseId) =>
            {
                lock (s)
                {
                    var x = SerialOf(s, serialCode);
                    if (x == null) return Envelope.Fail("Seri bulunamadı: " + serialCode);
                    var item = s.Item(x.ItemId);
                    var here = x.WarehouseId == warehouseId;
                    var data = new
                    {
                        x.SerialId, x.SerialCode, InventoryCode = item.Code, InventoryName = item.Name, Qty = here ? x.Qty : 0, item.UnitId, item.UnitName,
                        ReciptNumber = x.ReceivedQty.ToString("0.##", Tr)
                    };
                    return here ? Envelope.Ok(data) : new Envelope(true, "", "Seri bu depoda hareket görmemiş", "", data, 1);
                }
            });
            int Total(Count c, int userId) => c.Details.Count(d => d.UserId == userId);
            app.MapPost("api/Warehouse/Counter/Serial/Detail/Insert", (CountPost p) =>
            {
                lock (s)
                {
                    var count = ActiveCount(p.HeaderId);
                    var x = s.Serials.FirstOrDefault(v => v.SerialId == p.SerialId);
                    if (count == null || x == null) return Envelope.Fail("Sayım bulunamadı", 0);
                    if (count.Details.Any(d => d.SerialId == p.SerialId)) return Envelope.Fail("Seri bu sayımda zaten okutuldu", 0);
                    count.Details.Add(new CountLine { Id = s.NextId(), UserId = p.UserId, SerialId = x.SerialId, SerialCode = x.SerialCode, Qty = p.Qty, UnitId = p.UnitId, UnitName = p.UnitName });
                    return Envelope.Ok(Total(count, p.UserId));
                }
            });
            app.MapDelete("api/Warehouse/Counter/Serial/Detail/Delete/Auto", (string serialCode, int headerId, int userId) =>
            {
                lock (s)
                {
                    var count = ActiveCount(headerId);
                    var removed = count?.Details.RemoveAll(d => d.UserId == userId && string.Equals(d.SerialCode, serialCode, StringComparison.OrdinalIgnoreCase)) ?? 0;
                    return removed == 0 ? Envelope.Fail("Seri bu sayımda bulunamadı", false) : Envelope.Ok(true);
                }
            });
            app.MapGet("api/Warehouse/Counter/Serial/Detail/List/User", (int headerId, int userId) =>
            {
                lock (s)
                {
                    var count = s.Counts.FirstOrDefault(c => c.Id == headerId);
                    if (count == null) return Envelope.Fail("Sayım bulunamadı");
                    return Envelope.Ok(count.Details.Where(d => d.UserId == userId).Select(d =>
                    {
                        var item = s.Item(s.Serials.First(v => v.SerialId == d.SerialId).ItemId);
                        return new { d.Id, d.SerialCode, InventoryCode = item.Code, InvertoryName = item.Name, d.Qty, d.UnitName };
                    }).ToList());
                }
            });
            app.MapGet("api/Warehouse/Counter/Serial/Detail/Total", (int headerId, int userId) =>
            {
                lock (s)
                {
                    var count = s.Counts.FirstOrDefault(c => c.Id == headerId);
                    return count == null ? Envelope.Fail("Sayım bulunamadı", 0) : Envelope.Ok(Total(count, userId));
                }
            });
            app.MapDelete("api/Warehouse/Counter/Serial/Detail/Delete", (int id) =>
            {
                lock (s)
                {
                    var removed = s.Counts.Where(c => c.Active).Sum(c => c.Details.RemoveAll(d => d.Id == id));
                    return removed == 0 ? Envelope.Fail("Satır bulunamadı", false) : Envelope.Ok(true);
                }
            });
        }

        public record CountPost(int HeaderId, int UserId, int SerialId, decimal Qty, int UnitId, string UnitName);
    }
}
