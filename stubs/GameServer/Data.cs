// Stand-in game server for running the client without the real one: its data files and its accounts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace GameServer
{
    public class Settings { public string Version; public string Secret; public int StartCash; public int StartTokens; public string[] Maps; }
    public class CountryData { public int Id; public string Symbol; public string Name; public string OfficialName; }
    public class LanguageData : CountryData { public string Texts; }
    public class CharacterData { public string Id; public int Cash; public int Tokens; }
    public class BundleInfo { public string Name; public int Size; }
    public class AvatarInfo { public string Model; public short HP, DEF, AP, CRT; public float ASPD, MSPD; public List<CharacterData> Characters; }

    /// <summary>The read-only data in the data folder (data/*.json).</summary>
    public class Data
    {
        internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, ReadCommentHandling = JsonCommentHandling.Skip };
        public readonly string Dir;
        public Settings Settings;
        public List<CountryData> Countries;
        public List<LanguageData> Languages;
        public List<AvatarInfo> Avatars;
        public List<BundleInfo> Bundles;

        public Data(string dir)
        {
            Dir = dir;
            Settings = Read<Settings>("server.json");
            Countries = Read<List<CountryData>>("countries.json");
            Languages = Read<List<LanguageData>>("languages.json");
            Avatars = Read<List<AvatarInfo>>("avatars.json");
            Bundles = Read<List<BundleInfo>>("bundles.json");
        }

        public T Read<T>(string file) => JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(Dir, file)), Json);

        public static string Write<T>(T value) => JsonSerializer.Serialize(value, Json);
    }

    public class Account
    {
        public int Uid; public string Nick; public string Email; public string PassHash; public int CountryId;
        public int Cash; public int Tokens; public string Selected;
        /// <summary>The character ids the account owns (bought with a set).</summary>
        public List<string> Owned = new List<string>();
        /// <summary>The matches played on the world server, oldest first (Profile.cs).</summary>
        public List<MatchRecord> Matches = new List<MatchRecord>();
    }

    /// <summary>
    /// Accounts in memory, saved to the state file after each change when one is given. A token is
    /// "uid-HMAC(uid:email)" under the server secret, so it stays valid across restarts.
    /// </summary>
    public class Accounts
    {
        readonly List<Account> list = new List<Account>();
        readonly string statePath;
        readonly byte[] secret;

        public Accounts(string secret, string statePath)
        {
            this.secret = Encoding.UTF8.GetBytes(secret);
            this.statePath = statePath;
            if (statePath != null && File.Exists(statePath))
                list = JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(statePath), Data.Json);
        }

        public Account ByEmail(string email)
        {
            lock (list)
                return list.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));
        }

        public Account ByToken(string token)
        {
            int dash = token.IndexOf('-');
            if (dash < 0 || !int.TryParse(token.Substring(0, dash), out int uid))
                return null;
            Account a;
            lock (list)
                a = list.FirstOrDefault(x => x.Uid == uid);
            return a != null && Token(a) == token ? a : null;
        }

        /// <summary>Adds the account with the next uid, or returns null if the e-mail is taken.</summary>
        public Account Add(Account a, string pass)
        {
            lock (list)
            {
                if (ByEmail(a.Email) != null)
                    return null;
                a.Uid = list.Count == 0 ? 1 : list.Max(x => x.Uid) + 1;
                a.PassHash = Hash(a.Email, pass);
                list.Add(a);
            }
            Save();
            return a;
        }

        public List<Account> All()
        {
            lock (list)
                return list.ToList();
        }

        public bool CheckPass(Account a, string pass) => a.PassHash == Hash(a.Email, pass);

        public string Token(Account a) => a.Uid + "-" + Mac(a.Uid + ":" + a.Email.ToLowerInvariant()).Substring(0, 32);

        public void Save()
        {
            if (statePath == null)
                return;
            lock (list)
                File.WriteAllText(statePath, Data.Write(list));
        }

        string Hash(string email, string pass) => Mac("pass:" + email.ToLowerInvariant() + ":" + pass);

        string Mac(string s) => Convert.ToHexString(HMACSHA256.HashData(secret, Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
    }
}
