// The bag, the shop and the dog-set prizes: the user's bag (World["bag"], rows {id, articleid, articleQy}) listed by
// backpack type, dropped and used; the store's goods (World["shop"]) sold, bought and bartered against the balance of
// the shop's currency (Routes.Currency.cs); the dog-set prizes (World["duihuan"]). World["articles"] gives each
// article's backpack type, sell price and the page that using it opens.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        void AddBagRoutes()
        {
            Route("/game/getUserArticleid", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonArray result = new JsonArray();
                foreach (string type in World["articles"].AsObject().Select(a => (string)a.Value["backpackType"]).Distinct())
                {
                    JsonArray list = new JsonArray();
                    foreach (JsonNode i in Bag(req.Param("customerId")))
                        if ((int)i["articleQy"] > 0 && (string)Article((string)i["articleid"])?["backpackType"] == type)
                            list.Add(new JsonObject { ["id"] = (int)i["id"], ["articleid"] = (string)i["articleid"], ["articleQy"] = (int)i["articleQy"], ["time"] = (string)i["time"] ?? "", ["state"] = 1 });
                    result.Add(new JsonObject { ["backpackType"] = type, ["backpacklist"] = list, ["quantity"] = World["bagQuantity"].ToString() });
                }
                return Reply.Ok(result);
            });

            // itemid is the bag row's id.
            Route("/game/sanUserArticleid", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonNode row = Row(req, req.Param("itemid"));
                int n;
                if (row == null || !int.TryParse(req.Param("quantity"), out n) || n <= 0 || (int)row["articleQy"] < n) return Reply.Fail("物品数量不足");
                row["articleQy"] = (int)row["articleQy"] - n;
                return Reply.Ok("success");
            });

            // pId is the bag row's id; the reply is the page that the article opens.
            Route("/util/useArticle", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonNode row = Row(req, req.Param("pId"));
                string url = row == null || (int)row["articleQy"] <= 0 ? null : (string)Article((string)row["articleid"])["url"];
                if (string.IsNullOrEmpty(url)) return Reply.Fail("该物品不能使用");
                row["articleQy"] = (int)row["articleQy"] - 1;
                return Reply.Ok(url);
            });
        }

        void AddShopRoutes()
        {
            Route("/game/storeAndMerchandise", req =>
            {
                JsonNode shop = Shop(req);
                if (User(req) == null || shop == null) return Reply.Fail("商店不存在");
                return Reply.Text(EncryDES.Encrypt(new JsonObject { ["flag"] = "1", ["msg"] = "success", ["storeID"] = req.Param("storeID"),
                    ["acquireMsg"] = shop["acquire"].DeepClone(), ["saleMsg"] = shop["sale"].DeepClone(), ["ExchangeMsg"] = shop["exchange"].DeepClone() }.ToJsonString()));
            });

            // Sells one of the good (acquireId -1: all of each good that the shop takes) for the shop's currency.
            Route("/game/merchandiseAcquire", req =>
            {
                JsonNode shop = Shop(req);
                if (User(req) == null || shop == null) return Reply.Fail("商店不存在");
                string id = req.Param("acquireId");
                float gain = 0;
                foreach (JsonNode a in shop["acquire"].AsArray().Where(a => id == "-1" || (string)a["acquire_id"] == id))
                {
                    int n = Take(req, (string)a["goods_id"], id == "-1" ? int.MaxValue : 1);
                    gain += n * (float)a["acquire_price"];
                }
                if (gain <= 0) return Reply.Fail("没有可出售的物品");
                ShopCurrency(req, gain);
                return Reply.Ok("success");
            });

            // 1 bought (result: the bag row of the goods), 2 balance too low, 3 buy limit reached, 4 no such goods.
            Route("/game/merchandiseSale", req =>
            {
                JsonNode shop = Shop(req);
                JsonNode sale = shop == null ? null : shop["sale"].AsArray().FirstOrDefault(a => (string)a["sale_id"] == req.Param("saleId"));
                if (User(req) == null || sale == null) return Reply.Game(4, "未找到物品信息", null);
                if ((int)sale["countDown"] == 0) return Reply.Game(3, "超过限购数量", null);
                if (!ShopCurrency(req, -(float)sale["sale_price"])) return Reply.Game(2, "余额不足", null);
                if ((int)sale["countDown"] > 0) sale["countDown"] = (int)sale["countDown"] - 1;
                return Reply.Ok(Give(req, (string)sale["goods_id"], (int)sale["goods_count"]).ToString());
            });

            Route("/game/merchandiseExchange", req =>
            {
                JsonNode shop = Shop(req);
                JsonNode ex = shop == null ? null : shop["exchange"].AsArray().FirstOrDefault(a => (string)a["exchangeId"] == req.Param("exchangeId"));
                if (User(req) == null || ex == null) return Reply.Fail("未找到兑换信息");
                JsonArray needs = ex["exchangeList"].AsArray();
                if (needs.Any(n => Have(req, (string)n["requireGoodsId"]) < (int)n["requireCount"])) return Reply.Fail("兑换所需物品不足");
                foreach (JsonNode n in needs) Take(req, (string)n["requireGoodsId"], (int)n["requireCount"]);
                Give(req, (string)ex["exchangeGoodsId"], (int)ex["exchangeCount"]);
                return Reply.Ok("success");
            });
        }

        // The dog-set prizes: tier n (the n-th of World["duihuan"]["awards"], known by the n-th dog's id) wants n dogs of
        // different colours; redeeming it records the prize, then the chosen dogs are taken from the bag.
        void AddDuiHuanRoutes()
        {
            Route("/util/usrAwardMsg", req => User(req) == null ? Reply.Fail("用户不存在") : Reply.Ok("success"));
            Route("/util/awardMsg", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonArray awards = World["duihuan"]["awards"].AsArray(), result = new JsonArray();
                for (int i = 0; i < awards.Count; i++)
                    result.Add(new JsonObject { ["articleid"] = (string)awards[i], ["type"] = Dogs(req) > i ? "1" : "0" });
                return Reply.Ok(result);
            });
            Route("/util/useAward", req =>
            {
                int tier = World["duihuan"]["awards"].AsArray().Select(a => (string)a).ToList().IndexOf(req.Param("articleid")) + 1;
                if (User(req) == null || tier == 0) return Reply.Fail("奖品不存在");
                if (Dogs(req) < tier) return Reply.Fail("小狗数量不足");
                World["duihuan"]["won"].AsArray().Add(req.Param("articleid"));
                return Reply.Ok("success");
            });
            // articleid: the chosen dogs' ids joined by ';'; all or nothing.
            Route("/util/minusGogs", req =>
            {
                string[] dogs = (req.Param("articleid") ?? string.Empty).Split(';', System.StringSplitOptions.RemoveEmptyEntries);
                if (User(req) == null || dogs.Length == 0 || dogs.Any(d => Have(req, d) < dogs.Count(x => x == d))) return Reply.Fail("小狗数量不足");
                foreach (string d in dogs) Take(req, d, 1);
                return Reply.Ok("success");
            });
        }

        // How many of the dogs' colours the user has.
        int Dogs(Request req) { return World["duihuan"]["dogs"].AsArray().Count(d => Have(req, (string)d) > 0); }

        JsonNode Shop(Request req) { return World["shop"][req.Param("storeID") ?? string.Empty]; }

        // Changes the balance of the shop's currency (goodsType 7); false when a spend is beyond it.
        bool ShopCurrency(Request req, float delta)
        {
            JsonObject all = World["currencies"].AsObject();
            string id = req.Param("customerId");
            if (all[id] == null) all[id] = new JsonObject();
            float balance = all[id]["7"] != null ? float.Parse(all[id]["7"].ToJsonString(), System.Globalization.CultureInfo.InvariantCulture) : 0f;
            if (balance + delta < 0) return false;
            all[id]["7"] = balance + delta;
            return true;
        }

        int Have(Request req, string articleid)
        {
            return Bag(req.Param("customerId")).Where(i => (string)i["articleid"] == articleid).Sum(i => (int)i["articleQy"]);
        }

        // Takes up to n of an article from the bag; answers how many were taken.
        int Take(Request req, string articleid, int n)
        {
            int taken = 0;
            foreach (JsonNode i in Bag(req.Param("customerId")).Where(i => (string)i["articleid"] == articleid))
            {
                int t = System.Math.Min(n - taken, (int)i["articleQy"]);
                i["articleQy"] = (int)i["articleQy"] - t;
                taken += t;
            }
            return taken;
        }

        // Puts n of an article into the bag; answers its row's id.
        int Give(Request req, string articleid, int n)
        {
            JsonArray bag = Bag(req.Param("customerId"));
            JsonNode row = bag.FirstOrDefault(i => (string)i["articleid"] == articleid);
            if (row == null) bag.Add(row = new JsonObject { ["id"] = bag.Select(i => (int)i["id"]).DefaultIfEmpty(0).Max() + 1, ["articleid"] = articleid, ["articleQy"] = 0 });
            row["articleQy"] = (int)row["articleQy"] + n;
            return (int)row["id"];
        }

        JsonNode Article(string articleid) { return World["articles"][articleid ?? string.Empty]; }

        JsonNode Row(Request req, string id)
        {
            return Bag(req.Param("customerId")).FirstOrDefault(i => i["id"].ToString() == id);
        }
    }
}
