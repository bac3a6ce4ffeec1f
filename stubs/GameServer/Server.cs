// Stand-in for the game's server: answers the client's [{"type","data"}] messages from the request and in-memory state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Converters = { new DoubleWithPoint() } };

        // Remote feature switches (system_getGameOptionValue); an unknown option answers "".
        private static readonly Dictionary<string, string> Options = new Dictionary<string, string> {
            { "1501", "1" }, { "11405", "1" }, { "11406", "1" }, { "21405", "1" }, { "21406", "1" }, { "1409", "3" }, { "1410", "3" }
        };

        private const double FirstClaimAmount = 0.3;
        private const double LaterClaimAmount = 0.1;
        private const double NewUserWithdrawal = 0.3;
        private const double Withdrawal = 20.0;

        private class User
        {
            public string UserId;
            public double Balance;
            public int Claims;
            public HashSet<string> PacketTokens = new HashSet<string>();
            public List<object> Orders = new List<object>();
        }

        private readonly object _sync = new object();
        private readonly Dictionary<string, User> _usersByDevice = new Dictionary<string, User>();
        private readonly Dictionary<string, User> _usersByToken = new Dictionary<string, User>();
        private int _lastUserId = 10000;
        private long _lastOrderId;
        private HttpListener _listener;
        private Thread _thread;

        public Server(int port)
        {
            Port = port;
        }

        public int Port { get; private set; }

        public void Start()
        {
            if (Port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format(Inv, "http://127.0.0.1:{0}/api/messages/", Port));
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
            _thread.Start();
        }

        public void Stop()
        {
            _listener.Close();
            _thread.Join();
        }

        private void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = _listener.GetContext();
                }
                catch (Exception)
                {
                    return; // listener closed by Stop
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            try
            {
                string body;
                using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                string text = "";
                if (ctx.Request.Url.AbsolutePath.TrimEnd('/') != "/api/messages")
                {
                    ctx.Response.StatusCode = 404;
                }
                else
                {
                    lock (_sync)
                    {
                        text = Answer(ctx.Request.QueryString["accessToken"], body);
                    }
                }
                byte[] bytes = new UTF8Encoding(false).GetBytes(text);
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("[GameServer] request failed: {0}", e.Message);
            }
        }

        // The body is a JSON array of envelopes; each one gets one reply envelope in the answer array.
        private string Answer(string token, string body)
        {
            List<object> replies = new List<object>();
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(body))
                {
                    foreach (JsonElement message in doc.RootElement.EnumerateArray())
                    {
                        JsonElement data;
                        message.TryGetProperty("data", out data);
                        replies.Add(Reply(message.GetProperty("type").GetString(), data, token));
                    }
                }
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is KeyNotFoundException)
            {
                replies.Add(Error("1000", "bad request: " + e.Message));
            }
            return JsonSerializer.Serialize(replies, Json);
        }

        private object Reply(string type, JsonElement data, string token)
        {
            if (type == "account_sign_in_social")
            {
                return SignIn(type, data);
            }
            User user;
            if (string.IsNullOrEmpty(token) || !_usersByToken.TryGetValue(token, out user))
            {
                return Error("1001", "invalid accessToken");
            }
            switch (type)
            {
                case "system_keep_alive":
                    return Envelope(type, new { clientTimeMillis = Str(data, "clientTimeMillis"),
                        serverTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(Inv) });
                case "system_getGameOptionValue":
                    string optionId = Str(data, "optionId");
                    string value;
                    Options.TryGetValue(optionId ?? "", out value);
                    Console.WriteLine("[GameServer] option {0} asked by user {1}: {2}", optionId, user.UserId, value ?? "(none)");
                    return Envelope(type, new { appVersion = Str(data, "appVersion"), optionId = optionId, value = value ?? "" });
                case "system_client_report":
                    object report = new { key = Str(data, "key"), value = Str(data, "value"), value2 = Str(data, "value2"),
                        value3 = Str(data, "value3"), value4 = Str(data, "value4"), value5 = Str(data, "value5") };
                    Console.WriteLine("[GameServer] client report from user {0}: {1}", user.UserId, JsonSerializer.Serialize(report));
                    return Envelope(type, report);
                case "redHong_m103001":
                    return Envelope(type, new { wallet = Wallet(user) });
                case "redHong_m103002":
                    return BallState(type, user, data);
                case "redHong_m103003":
                    return OpenBall(type, user, data);
                case "redHong_m103004":
                    return Withdraw(type, user, data);
                case "redHong_m103005":
                    return Envelope(type, new { orders = user.Orders });
                default:
                    return Error("1002", "unknown message type " + type);
            }
        }

        // The same device (providerUserId) keeps its userId; every sign-in gets a fresh token.
        private object SignIn(string type, JsonElement data)
        {
            string device = Str(data, "providerUserId") ?? "";
            User user;
            if (!_usersByDevice.TryGetValue(device, out user))
            {
                user = new User { UserId = (++_lastUserId).ToString(Inv) };
                _usersByDevice[device] = user;
            }
            string token = Guid.NewGuid().ToString("N");
            _usersByToken[token] = user;
            return Envelope(type, new { accessToken = token, userId = user.UserId });
        }

        // A timed packet (type 2) is always granted. A combo packet (type 1) is granted from the client's second combo on:
        // redPacketParam is its combo count since its last combo packet (Model.redGift_RemoveBall_OnBatterNum: 1 = not yet
        // entitled, 2 = packet); else stateCode 1.
        private object BallState(string type, User user, JsonElement data)
        {
            int packetType = Int(data, "redPacketType");
            if (packetType == 1 && Int(data, "redPacketParam") < 2)
            {
                return Envelope(type, new { stateCode = 1, redPacketType = packetType, redPacketToken = "" });
            }
            string packetToken = Guid.NewGuid().ToString("N");
            user.PacketTokens.Add(packetToken);
            return Envelope(type, new { stateCode = 0, redPacketType = packetType, redPacketToken = packetToken });
        }

        // giveUpFlag 1 gives the packet up; anything else claims it. Either way the token is used up.
        private object OpenBall(string type, User user, JsonElement data)
        {
            string packetToken = Str(data, "redPacketToken");
            if (packetToken == null || !user.PacketTokens.Remove(packetToken))
            {
                return Error("1003", "unknown redPacketToken");
            }
            int giveUpFlag = Int(data, "giveUpFlag");
            double amount = 0;
            if (giveUpFlag != 1)
            {
                amount = user.Claims == 0 ? FirstClaimAmount : LaterClaimAmount;
                user.Claims++;
                user.Balance = Math.Round(user.Balance + amount, 2);
            }
            return Envelope(type, new { resultCode = 0, redPacketAmount = amount, wallet = Wallet(user), giveUpFlag = giveUpFlag });
        }

        private object Withdraw(string type, User user, JsonElement data)
        {
            double amount = Num(data, "amount");
            if (amount <= 0 || amount > user.Balance + 1e-9)
            {
                return Error("103021", "balance not enough");
            }
            user.Balance = Math.Round(user.Balance - amount, 2);
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", Inv);
            object order = new { id = ++_lastOrderId, createdAt = now, updatedAt = now, dataVersion = 1.0,
                userId = int.Parse(user.UserId, Inv), stateCode = 0, amount = amount.ToString("0.00", Inv),
                alipayAccount = Str(data, "alipayAccount"), realName = Str(data, "realName"), mobilePhone = Str(data, "mobilePhone") };
            user.Orders.Add(order);
            return Envelope(type, new { withdrawalOrder = order, wallet = Wallet(user) });
        }

        // Always two options (the client indexes them by position); the small one is the new-user option until a first order.
        private static object Wallet(User user)
        {
            bool hasOrders = user.Orders.Count > 0;
            return new {
                balance = user.Balance,
                withdrawalRecordFlag = hasOrders ? 1 : 0,
                minWithdrawalAmount = NewUserWithdrawal,
                moreXWithdrawalAmount = Math.Max(0, Math.Round(Withdrawal - user.Balance, 2)),
                withdrawalOpts = new[] { new { amount = NewUserWithdrawal, type = hasOrders ? 0 : 1 }, new { amount = Withdrawal, type = 0 } }
            };
        }

        private static object Envelope(string type, object data)
        {
            return new { type = type, data = data };
        }

        private static object Error(string code, string message)
        {
            return Envelope("system_error", new { code = code, message = message });
        }

        // A field as text whether the client sent it as a string or a number; null when missing or null.
        private static string Str(JsonElement data, string name)
        {
            JsonElement v;
            if (data.ValueKind != JsonValueKind.Object || !data.TryGetProperty(name, out v) || v.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
        }

        private static double Num(JsonElement data, string name)
        {
            double d;
            return double.TryParse(Str(data, name), NumberStyles.Float, Inv, out d) ? d : 0;
        }

        private static int Int(JsonElement data, string name)
        {
            return (int)Num(data, name);
        }

        // Doubles always carry a decimal point (20.0, not 20), so the client's LitJson reads them as doubles.
        private class DoubleWithPoint : JsonConverter<double>
        {
            public override double Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                return reader.GetDouble();
            }

            public override void Write(Utf8JsonWriter writer, double value, JsonSerializerOptions options)
            {
                string s = value.ToString("R", Inv);
                writer.WriteRawValue(s.IndexOfAny(new[] { '.', 'E' }) < 0 ? s + ".0" : s);
            }
        }
    }
}
