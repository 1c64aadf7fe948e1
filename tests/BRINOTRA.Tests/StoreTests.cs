/*
 * Checks each text-file store through the IBll interface with one shared routine, Store<T>, plus
 * cases for empty files, reads by index, the role table and In_detailObjs. WorkDir.Fresh empties
 * each store's file before use. Entities are compared as a joined string of their trimmed fields,
 * so the padding the files add does not matter. Keys are padded with TxtFile.PadRightTrim to the
 * entity's key length before lookups and deletes. Tests that rewrite user.txt enter the working
 * directory again at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BusinessLogic.Mobile.BLL;
using BusinessLogic.Mobile.DataAccess;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.PT980BLL;
using BusinessLogic.Mobile.Pub_Res;
using Xunit;

namespace BRINOTRA.Tests
{
    /// <summary>
    /// Each store through its public BLL: two records in, read back field by field, one found by
    /// its padded key, one updated, one deleted, and counted.
    /// </summary>
    public class StoreTests
    {
        public StoreTests()
        {
            // The stores take their paths from the working directory when first created.
            WorkDir.Enter();
        }

        /// <summary>
        /// Lookups and deletes take keys padded to the entity's key length, matching the
        /// fixed-width key field in the file.
        /// </summary>
        private static string Key(string value, int len)
        {
            return TxtFile.PadRightTrim(value, len);
        }

        /// <summary>
        /// Runs one store through insert, read, lookup by key, update, delete and count. fields
        /// turns an entity into a comparable string, key picks its key, and change edits a non-key
        /// field of first.
        /// </summary>
        private static void Store<T>(IBll bll, string file, T first, T second, int keyLen,
            Func<T, string> key, Func<T, string> fields, Action<T> change) where T : IEntity
        {
            // Starts from an empty file, so the counts below are exact.
            WorkDir.Fresh(file);
            Assert.True(bll.Insert(first));
            Assert.True(bll.Insert(second));
            // Read returns the records in insertion order, compared field by field through the
            // trimmed projection.
            Assert.Equal(new[] { fields(first), fields(second) }, bll.Read().Cast<T>().Select(fields));

            // The second record's padded key finds that record alone, so a lookup must not also
            // return the first.
            List<IEntity> found = bll.GetListByPrimaryKey(Key(key(second), keyLen), keyLen);
            Assert.Equal(new[] { fields(second) }, found.Cast<T>().Select(fields));

            change(first);
            // Update finds first by its unchanged key. Read()[0] then shows the new field, so the
            // record was rewritten in place and kept its position.
            Assert.True(bll.Update(first));
            Assert.Equal(fields(first), fields((T)bll.Read()[0]));

            // Delete returns how many records it removed: one, leaving only second.
            Assert.Equal(1, bll.Delete(Key(key(first), keyLen), keyLen));
            Assert.Equal(1, bll.GetCount());
            Assert.Equal(new[] { fields(second) }, bll.Read().Cast<T>().Select(fields));
        }

        [Fact]
        public void ProductBll()
        {
            // A Chinese name and an ASCII name must both read back whole, and HasCode 1 and 0 are
            // both kept.
            Store(new ProductBll(), @"ScanFiles\product\product.txt",
                new Product { ProdCode = "P001", ProdName = "不锈钢螺栓", Unit = "PCS", Version = "V1", HasCode = 1 },
                new Product { ProdCode = "P002", ProdName = "GEAR", Unit = "BOX", Version = "V2", HasCode = 0 },
                Product.prodCodeLen, p => p.ProdCode,
                p => string.Join("|", p.ProdCode.Trim(), p.ProdName.Trim(), p.Unit.Trim(), p.Version.Trim(), p.HasCode),
                p => p.ProdName = "螺母");
        }

        [Fact]
        public void OutBll()
        {
            // UnSendCount 1.5 checks that a fractional quantity reads back unchanged.
            Store(new OutBll(), @"ScanFiles\ou\O-Order-M.txt",
                new OutEntity { DsorCode = "SO001", DealCode = "D01", CustCode = "CUST0000000022", CustName = "华东贸易", Total = 10, UnSendCount = 1.5, PdaUser = "admin" },
                new OutEntity { DsorCode = "SO002", DealCode = "D02", CustCode = "CUST0000000023", CustName = "EAST", Total = 3, UnSendCount = 3, PdaUser = "admin" },
                OutEntity.dsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.DealCode.Trim(), o.CustCode.Trim(), o.CustName.Trim(), o.Total, o.UnSendCount, o.PdaUser.Trim()),
                o => o.UnSendCount = 0);
        }

        [Fact]
        public void OutDtlBll()
        {
            // The detail file is keyed by DsorCode too, with DsorCodeLen as its key width.
            Store(new OutDtlBll(), @"ScanFiles\ou\O-Order-D.txt",
                new OutDtlEntity { DsorCode = "SO001", ProdCode = "P001", ProdName = "螺栓", Total = 10, UnSendTotal = 4 },
                new OutDtlEntity { DsorCode = "SO002", ProdCode = "P002", ProdName = "GEAR", Total = 2, UnSendTotal = 2 },
                OutDtlEntity.DsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.ProdCode.Trim(), o.ProdName.Trim(), o.Total, o.UnSendTotal),
                o => o.UnSendTotal = 1);
        }

        [Fact]
        public void OutCodeBll()
        {
            // ScanTime is stored as text, and the update replaces it with another time.
            Store(new OutCodeBll(), @"ScanFiles\ou\O-ACCode.txt",
                new OutCodeEntity { DsorCode = "SO001", ProdCode = "P001", Ccode = "C0000001", ScanTime = "2026-12-13 10:00:00" },
                new OutCodeEntity { DsorCode = "SO002", ProdCode = "P002", Ccode = "C0000002", ScanTime = "2026-12-13 10:01:00" },
                OutCodeEntity.DsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.ProdCode.Trim(), o.Ccode.Trim(), o.ScanTime.Trim()),
                o => o.ScanTime = "2026-12-14 08:00:00");
        }

        [Fact]
        public void InBll()
        {
            Store(new InBll(), @"ScanFiles\in\I-Order-M.txt",
                new InEntity { DsorCode = "PO001", DealCode = "D01", Total = 10, Unreceived = 2.5, PdaUser = "admin" },
                new InEntity { DsorCode = "PO002", DealCode = "D02", Total = 4, Unreceived = 4, PdaUser = "admin" },
                InEntity.dsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.DealCode.Trim(), o.Total, o.Unreceived, o.PdaUser.Trim()),
                o => o.Unreceived = 0);
        }

        [Fact]
        public void InDtlBll()
        {
            // Lost, Loss and State are whole numbers here, and the update raises Lost to 10.
            Store(new InDtlBll(), @"ScanFiles\in\I-Order-D.txt",
                new InDtlEntity { DsorCode = "PO001", ProdCode = "P001", ProdName = "螺栓", Total = 10, Lost = 2, Loss = 1, State = 0 },
                new InDtlEntity { DsorCode = "PO002", ProdCode = "P002", ProdName = "GEAR", Total = 5, Lost = 0, Loss = 0, State = 1 },
                InDtlEntity.dsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.ProdCode.Trim(), o.ProdName.Trim(), o.Total, o.Lost, o.Loss, o.State),
                o => o.Lost = 10);
        }

        [Fact]
        public void InCodeBll()
        {
            Store(new InCodeBll(), @"ScanFiles\in\I-ACCode.txt",
                new InCodeEntity { DsorCode = "PO001", ProdCode = "P001", Ccode = "C0000001", ScanTime = "2026-12-13 10:00:00" },
                new InCodeEntity { DsorCode = "PO002", ProdCode = "P002", Ccode = "C0000002", ScanTime = "2026-12-13 10:01:00" },
                InCodeEntity.DsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.ProdCode.Trim(), o.Ccode.Trim(), o.ScanTime.Trim()),
                o => o.ScanTime = "2026-12-14 08:00:00");
        }

        [Fact]
        public void AtBll()
        {
            // Besides the order code, a transfer has two warehouse codes, out and in.
            Store(new AtBll(), @"ScanFiles\at\T-Order-M.txt",
                new AtEntity { DsorCode = "AT001", OutDealCode = "W01", InDealCode = "W02", InDealName = "二号仓", Total = 6, UnSentCount = 6, PdaUser = "admin" },
                new AtEntity { DsorCode = "AT002", OutDealCode = "W02", InDealCode = "W03", InDealName = "STORE 3", Total = 2, UnSentCount = 1, PdaUser = "admin" },
                AtEntity.dsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.OutDealCode.Trim(), o.InDealCode.Trim(), o.InDealName.Trim(), o.Total, o.UnSentCount, o.PdaUser.Trim()),
                o => o.UnSentCount = 0);
        }

        [Fact]
        public void AtDtlBll()
        {
            Store(new AtDtlBll(), @"ScanFiles\at\T-Order-D.txt",
                new AtDtlEntity { DsorCode = "AT001", ProdCode = "P001", ProdName = "螺栓", Total = 6, UnSentCount = 6 },
                new AtDtlEntity { DsorCode = "AT002", ProdCode = "P002", ProdName = "GEAR", Total = 2, UnSentCount = 1 },
                AtDtlEntity.dsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.ProdCode.Trim(), o.ProdName.Trim(), o.Total, o.UnSentCount),
                o => o.UnSentCount = 0);
        }

        [Fact]
        public void AtCodeBll()
        {
            Store(new AtCodeBll(), @"ScanFiles\at\T-ACCode.txt",
                new AtCodeEntity { DsorCode = "AT001", ProdCode = "P001", CCode = "C0000001", ScanTime = "2026-12-13 10:00:00" },
                new AtCodeEntity { DsorCode = "AT002", ProdCode = "P002", CCode = "C0000002", ScanTime = "2026-12-13 10:01:00" },
                AtCodeEntity.dsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.ProdCode.Trim(), o.CCode.Trim(), o.ScanTime.Trim()),
                o => o.ScanTime = "2026-12-14 08:00:00");
        }

        [Fact]
        public void RtBll()
        {
            Store(new RtBll(), @"ScanFiles\rt\R-Order-M.txt",
                new RtEntity { DsorCode = "RT001", DealCode = "D01", CustCode = "CUST0000000022", CustName = "华东贸易", Total = 5, UnRtCount = 5, PdaUser = "admin" },
                new RtEntity { DsorCode = "RT002", DealCode = "D02", CustCode = "CUST0000000023", CustName = "EAST", Total = 1, UnRtCount = 0, PdaUser = "admin" },
                RtEntity.dsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.DealCode.Trim(), o.CustCode.Trim(), o.CustName.Trim(), o.Total, o.UnRtCount, o.PdaUser.Trim()),
                o => o.UnRtCount = 2);
        }

        [Fact]
        public void RtDtlBll()
        {
            Store(new RtDtlBll(), @"ScanFiles\rt\R-Order-D.txt",
                new RtDtlEntity { DsorCode = "RT001", ProdCode = "P001", ProdName = "螺栓", Total = 5, UnRtCount = 5 },
                new RtDtlEntity { DsorCode = "RT002", ProdCode = "P002", ProdName = "GEAR", Total = 1, UnRtCount = 0 },
                RtDtlEntity.DsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.ProdCode.Trim(), o.ProdName.Trim(), o.Total, o.UnRtCount),
                o => o.UnRtCount = 2);
        }

        [Fact]
        public void RtCodeBll()
        {
            Store(new RtCodeBll(), @"ScanFiles\rt\R-ACCode.txt",
                new RtCodeEntity { DsorCode = "RT001", ProdCode = "P001", Ccode = "C0000001", ScanTime = "2026-12-13 10:00:00" },
                new RtCodeEntity { DsorCode = "RT002", ProdCode = "P002", Ccode = "C0000002", ScanTime = "2026-12-13 10:01:00" },
                RtCodeEntity.DsorCodeLen, o => o.DsorCode,
                o => string.Join("|", o.DsorCode.Trim(), o.ProdCode.Trim(), o.Ccode.Trim(), o.ScanTime.Trim()),
                o => o.ScanTime = "2026-12-14 08:00:00");
        }

        [Fact]
        public void McBll()
        {
            // M-Check is keyed by ProdCode rather than by an order code.
            Store(new McBll(), @"ScanFiles\mc\M-Check.txt",
                new McEntity { ProdCode = "P001", Ccode = "C0000001", CheckTime = "2026-12-13 10:00:00", PdaUser = "admin", Remark = "外观合格" },
                new McEntity { ProdCode = "P002", Ccode = "C0000002", CheckTime = "2026-12-13 10:01:00", PdaUser = "admin", Remark = "OK" },
                McEntity.ProdCodeLen, o => o.ProdCode,
                o => string.Join("|", o.ProdCode.Trim(), o.Ccode.Trim(), o.CheckTime.Trim(), o.PdaUser.Trim(), o.Remark.Trim()),
                o => o.Remark = "返工");
        }

        [Fact]
        public void TemCustBll()
        {
            // Customers are keyed by CustCode, and the update changes only the name.
            Store(new TemCustBll(), @"ScanFiles\customer\Cust.txt",
                new TemCustEntity { CustCode = "C001", CustName = "华东贸易" },
                new TemCustEntity { CustCode = "C002", CustName = "EAST" },
                TemCustEntity.CustCodeLen, o => o.CustCode,
                o => string.Join("|", o.CustCode.Trim(), o.CustName.Trim()),
                o => o.CustName = "华北贸易");
        }

        [Fact]
        public void userBll()
        {
            // user.txt sits in the working directory itself, not under ScanFiles, and is keyed by
            // UserCode.
            Store(new userBll(), "user.txt",
                new userEntity { UserCode = "0001", Uid = "admin", Pwd = "1234", Qx = "01", Type = "01", Role = "01" },
                new userEntity { UserCode = "0002", Uid = "张三", Pwd = "abc", Qx = "02", Type = "01", Role = "02" },
                userEntity.userCodeLen, o => o.UserCode,
                o => string.Join("|", o.UserCode.Trim(), o.Uid.Trim(), o.Pwd.Trim(), o.Qx, o.Type, o.Role),
                o => o.Pwd = "5678");

            // After Store only the second user is left, with password abc; a password one
            // character off fails CheckUser.
            Assert.True(new userBll().CheckUser("张三", "abc"));
            Assert.False(new userBll().CheckUser("张三", "abd"));
            // Entered again after user.txt was rewritten, like the dialog tests that rewrite it.
            WorkDir.Enter();
        }

        [Fact]
        public async Task AnEmptyStoreDeletesAndFindsNothing()
        {
            // Every store paired with its file, so the same empty-file checks run on each.
            var stores = new (IBll bll, string file)[]
            {
                (new ProductBll(), @"ScanFiles\product\product.txt"), (new OutBll(), @"ScanFiles\ou\O-Order-M.txt"),
                (new OutDtlBll(), @"ScanFiles\ou\O-Order-D.txt"), (new OutCodeBll(), @"ScanFiles\ou\O-ACCode.txt"),
                (new InBll(), @"ScanFiles\in\I-Order-M.txt"), (new InDtlBll(), @"ScanFiles\in\I-Order-D.txt"),
                (new InCodeBll(), @"ScanFiles\in\I-ACCode.txt"), (new AtBll(), @"ScanFiles\at\T-Order-M.txt"),
                (new AtDtlBll(), @"ScanFiles\at\T-Order-D.txt"), (new AtCodeBll(), @"ScanFiles\at\T-ACCode.txt"),
                (new RtBll(), @"ScanFiles\rt\R-Order-M.txt"), (new RtDtlBll(), @"ScanFiles\rt\R-Order-D.txt"),
                (new RtCodeBll(), @"ScanFiles\rt\R-ACCode.txt"), (new McBll(), @"ScanFiles\mc\M-Check.txt"),
                (new TemCustBll(), @"ScanFiles\customer\Cust.txt"), (new userBll(), "user.txt"),
            };
            foreach (var store in stores)
            {
                WorkDir.Fresh(store.file);
                // Delete runs on a worker task with a 5000 ms limit, so a Delete that never
                // returns on an empty file fails the test instead of hanging it.
                Task<int> delete = Task.Run(() => store.bll.Delete("X   ", 4));
                // WhenAny returns the delete task only if it finished before the delay.
                Assert.Same(delete, await Task.WhenAny(delete, Task.Delay(5000)));
                // With nothing to remove, 0 records are deleted, and the padded key finds no rows.
                Assert.Equal(0, await delete);
                Assert.Empty(store.bll.GetListByPrimaryKey("X   ", 4));
            }
            WorkDir.Fresh("config.txt");
            // An empty config.txt gives RoleBll no rows for R0001.
            Assert.Empty(new RoleBll().GetListByPrimaryKey("R0001", RoleEntity.roleIDLen));
            WorkDir.Enter();
        }

        [Fact]
        public void ARecordIsReadByIndexWithItsOwnLayout()
        {
            // Read through the DAL by index instead of by key; the three fields after the key
            // prove that the record's own layout is used.
            WorkDir.Fresh(@"ScanFiles\ou\O-Order-M.txt");
            new OutBll().Insert(new OutEntity { DsorCode = "SO001", DealCode = "D01", CustCode = "CUST0000000022", CustName = "华东", Total = 10, UnSendCount = 1.5, PdaUser = "admin" });
            OutEntity order = (OutEntity)new OutDAL().GetRecordByIndex(0);
            Assert.Equal("CUST0000000022|1.5|admin", string.Join("|", order.CustCode.Trim(), order.UnSendCount, order.PdaUser.Trim()));

            WorkDir.Fresh(@"ScanFiles\at\T-Order-D.txt");
            AtDtlBll details = new AtDtlBll();
            details.Insert(new AtDtlEntity { DsorCode = "AT001", ProdCode = "P001", ProdName = "螺栓", Total = 6, UnSentCount = 6 });
            details.Insert(new AtDtlEntity { DsorCode = "AT002", ProdCode = "P002", ProdName = "GEAR", Total = 2, UnSentCount = 1 });
            // Index 1 is the second record, so reading by index must step over the first record's
            // full length.
            AtDtlEntity second = (AtDtlEntity)new AtDtlDAl().GetRecordByIndex(1);
            Assert.Equal("AT002|GEAR|2|1", string.Join("|", second.DsorCode.Trim(), second.ProdName.Trim(), second.Total, second.UnSentCount));
        }

        [Fact]
        public void RoleBllLooksUpByRole()
        {
            string config = WorkDir.Fresh("config.txt");
            // Each row is a 5-character role id, a 5-character power id, a name padded to 20, a
            // 5-digit log index and CRLF.
            System.IO.File.WriteAllText(config, "R0001P0001" + Key("扫描入库", 20) + "00001\r\nR0002P0002" + Key("出库", 20) + "00002\r\n", System.Text.Encoding.Default);

            // Only the R0002 row matches the role id.
            List<IEntity> rows = new RoleBll().GetListByPrimaryKey("R0002", RoleEntity.roleIDLen);

            RoleEntity role = Assert.IsType<RoleEntity>(Assert.Single(rows));
            // PowerID and LogIndex are compared untrimmed, so their fields hold exactly 5
            // characters.
            Assert.Equal("P0002|出库|00002", string.Join("|", role.PowerID, role.PowerName.Trim(), role.LogIndex));
        }

        [Fact]
        public void In_detailObjs()
        {
            WorkDir.Fresh("in_detail.txt");
            // In_detailObjs is used directly, keyed by the plain Id string, and its Delete returns
            // a bool instead of a count.
            In_detailObjs store = new In_detailObjs();
            Assert.True(store.Insert(Detail("ID1", "螺栓", "10")));
            Assert.True(store.Insert(Detail("ID2", "GEAR", "5")));
            Assert.Equal(2, store.Read().Count);
            Assert.Equal("GEAR", store.GetRecordByIndex(1).Pro_name.Trim());

            // Read by Id, changed and written back; reading it again shows 8.
            In_detailEntity read = store.GetRecordById("ID1");
            read.In_amount = "8";
            Assert.True(store.Update(read));
            Assert.Equal("8", store.GetRecordById("ID1").In_amount.Trim());

            Assert.True(store.Delete("ID1"));
            Assert.Equal(1, store.GetCount());
            // After the delete the Id finds null, and ID2 moves up to index 0.
            Assert.Null(store.GetRecordById("ID1"));
            Assert.Equal("ID2", store.GetRecordByIndex(0).Id.Trim());
        }

        /// <summary>
        /// Builds an entity whose only varying fields are the id, the product name and the received
        /// amount; the rest are fixed text.
        /// </summary>
        private static In_detailEntity Detail(string id, string name, string inAmount)
        {
            return new In_detailEntity { Id = id, Tran_code = "T01", Pro_id = "P01", Pro_name = name, Amount = "10", In_amount = inAmount, Unit = "PCS", Status = "0", Batch = "B1", Status_chn = "未完成", Cate2_id = "C2" };
        }
    }
}
