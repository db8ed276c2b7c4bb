// Stand-in game server for running the client without the real one: the shop (token packs of the store, sets bought with tokens).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class TokenPack { public string Id; public int Type; public int Tokens; }
    public class ShopSet { public string Id; public int Cost; public List<string> Colors; }
    public class ShopData { public List<TokenPack> Tokens; public List<ShopSet> Sets; }

    public partial class Server
    {
        ShopData shop;

        void AddShop()
        {
            shop = Data.Read<ShopData>("shop.json");
            Master.Handlers["ShopTokens"] = ShopTokens;
            Master.Handlers["ShopTokensVerify"] = ShopTokensVerify;
            Master.Handlers["ShopSets"] = ShopSets;
        }

        /// <summary>One row per token pack: [store product id, int product type (0 Consumable), int tokens].</summary>
        void ShopTokens(Session s, ArrayList a)
        {
            s.Send("ShopTokens", shop.Tokens.Select(t => (object)new ArrayList { t.Id, t.Type, t.Tokens }).ToArray());
        }

        /// <summary>[productId, signature, json] → [productId, false]: this verifier accepts no receipt.</summary>
        void ShopTokensVerify(Session s, ArrayList a)
        {
            s.Send("ShopTokensVerify", a[0], false);
        }

        /// <summary>
        /// [] → [int seconds to the weekly change (Monday 00:00 UTC), [setId, int cost, [colour, ...]], ...];
        /// a set whose characters the player all owns costs 0 (not for sale). [setId] buys it: the cost is
        /// deducted, its characters (ids "setId_*") owned, then Currency and the list are sent.
        /// </summary>
        void ShopSets(Session s, ArrayList a)
        {
            Account acc = s.Account;
            ShopSet buy = a.Count > 0 ? shop.Sets.FirstOrDefault(x => x.Id == (string)a[0]) : null;
            if (buy != null && Cost(acc, buy) > 0 && Cost(acc, buy) <= acc.Tokens)
            {
                acc.Tokens -= buy.Cost;
                acc.Owned.AddRange(SetCharacters(buy).Where(c => !Owns(acc, c)).Select(c => c.Id).ToList());
                Accounts.Save();
                s.Send("Currency", acc.Cash, acc.Tokens);
            }
            DateTime now = DateTime.UtcNow;
            int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 6) % 7 + 1;
            var list = new ArrayList { (int)(now.Date.AddDays(days) - now).TotalSeconds };
            list.AddRange(shop.Sets.Select(x => new ArrayList { x.Id, Cost(acc, x), new ArrayList(x.Colors) }).ToArray());
            s.Send("ShopSets", list.ToArray());
        }

        IEnumerable<CharacterData> SetCharacters(ShopSet set) =>
            Data.Avatars.SelectMany(v => v.Characters).Where(c => c.Id.StartsWith(set.Id + "_"));

        int Cost(Account acc, ShopSet set) => SetCharacters(set).All(c => Owns(acc, c)) ? 0 : set.Cost;
    }
}
