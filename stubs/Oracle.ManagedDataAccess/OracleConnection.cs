// Stands in for Oracle.ManagedDataAccess.Client.OracleConnection (package Oracle.ManagedDataAccess).
// No Oracle server can be had here and this stand-in does not speak Oracle's network protocol, so
// Open() only does what the real client does first: it reaches the listener named in the
// connection string over TCP and fails the way the real client fails when no server answers
// (ORA-12541 when nothing listens, ORA-12537 when something answers that it cannot talk to).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnection : DbConnection
    {
        private const int DefaultPort = 1521;
        /// <summary>
        /// Fixed at 15 seconds: this stub reads only Data Source from the connection string and
        /// ignores any Connection Timeout key, which the real client honours (15 seconds is also
        /// its default).
        /// </summary>
        private const int ConnectTimeoutMs = 15000;

        private ConnectionState _state = ConnectionState.Closed;

        public OracleConnection()
        {
        }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }

        public override string Database => string.Empty;

        public override string DataSource
        {
            get
            {
                string value;
                return ParseConnectionString(ConnectionString).TryGetValue("data source", out value) ? value : string.Empty;
            }
        }

        public override string ServerVersion
        {
            get
            {
                EnsureOpen();
                // Even past the open check this gives an empty string, where the real client gives
                // the server's version text.
                return string.Empty;
            }
        }

        public override ConnectionState State => _state;

        public override void Open()
        {
            if (_state == ConnectionState.Open)
            {
                throw new InvalidOperationException("Connection is already open");
            }

            string dataSource;
            ParseConnectionString(ConnectionString).TryGetValue("data source", out dataSource);
            var addresses = ParseAddresses(dataSource);
            if (addresses.Count == 0)
            {
                throw new OracleException(12154, "TNS:could not resolve the connect identifier specified");
            }

            OracleException failure = null;
            foreach (var address in addresses)
            {
                failure = TryReach(address.Key, address.Value);
            }

            throw failure;
        }

        public override void Close()
        {
            _state = ConnectionState.Closed;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            EnsureOpen();
            // No transaction is ever begun here: past the open check this still throws, where the
            // real client starts a transaction on an open connection.
            throw new InvalidOperationException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OracleCommand(string.Empty, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        internal void EnsureOpen()
        {
            if (_state != ConnectionState.Open)
            {
                throw new InvalidOperationException("Connection must be open for this operation");
            }
        }

        // Reaches one listener address. Every outcome is a failure here: either nothing answers, or
        // something answers and the Oracle handshake cannot be carried out by this stand-in.
        private static OracleException TryReach(string host, int port)
        {
            if (string.IsNullOrWhiteSpace(host))
            {
                return new OracleException(12545, "Connect failed because target host or object does not exist");
            }

            using (var client = new TcpClient())
            {
                try
                {
                    if (!client.ConnectAsync(host, port).Wait(ConnectTimeoutMs))
                    {
                        return new OracleException(12170, "TNS:Connect timeout occurred");
                    }
                }
                catch (Exception e)
                {
                    var error = e is AggregateException ? e.InnerException : e;
                    var socketError = error is SocketException ? ((SocketException)error).SocketErrorCode : SocketError.HostNotFound;
                    switch (socketError)
                    {
                        case SocketError.ConnectionRefused:
                            return new OracleException(12541, "TNS:no listener");
                        case SocketError.HostNotFound:
                        case SocketError.NoData:
                        case SocketError.TryAgain:
                            return new OracleException(12545, "Connect failed because target host or object does not exist");
                        case SocketError.TimedOut:
                            return new OracleException(12170, "TNS:Connect timeout occurred");
                        default:
                            return new OracleException(12543, "TNS:destination host unreachable");
                    }
                }
            }

            return new OracleException(12537, "TNS:connection closed");
        }

        // Splits "key=value;key=value" at the top level: the Data Source value holds '=' and ';'
        // inside parentheses, as in "Data Source=(DESCRIPTION=(ADDRESS=...));User ID=x;Password=y".
        private static Dictionary<string, string> ParseConnectionString(string connectionString)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(connectionString))
            {
                return result;
            }

            var parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < connectionString.Length; i++)
            {
                char c = connectionString[i];
                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == ';' && depth <= 0)
                {
                    parts.Add(connectionString.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(connectionString.Substring(start));

            foreach (var part in parts)
            {
                int eq = part.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                var key = Regex.Replace(part.Substring(0, eq).Trim(), @"\s+", " ");
                result[key] = part.Substring(eq + 1).Trim();
            }
            return result;
        }

        // Reads the listener addresses from a connect descriptor
        // "(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=h)(PORT=p))...)" or from the easy-connect form
        // "host[:port][/service]". An empty or missing PORT means the default listener port.
        private static List<KeyValuePair<string, int>> ParseAddresses(string dataSource)
        {
            var addresses = new List<KeyValuePair<string, int>>();
            if (string.IsNullOrWhiteSpace(dataSource))
            {
                return addresses;
            }

            dataSource = dataSource.Trim();
            if (dataSource.StartsWith("("))
            {
                foreach (Match address in Regex.Matches(dataSource, @"\(\s*ADDRESS\s*=((?:\([^()]*\)|\s)*)\)", RegexOptions.IgnoreCase))
                {
                    var host = Regex.Match(address.Groups[1].Value, @"\(\s*HOST\s*=\s*([^)]*?)\s*\)", RegexOptions.IgnoreCase);
                    var port = Regex.Match(address.Groups[1].Value, @"\(\s*PORT\s*=\s*([^)]*?)\s*\)", RegexOptions.IgnoreCase);
                    addresses.Add(new KeyValuePair<string, int>(host.Success ? host.Groups[1].Value : string.Empty, ToPort(port.Success ? port.Groups[1].Value : null)));
                }
                return addresses;
            }

            var easy = Regex.Match(dataSource, @"^(?://)?(\[[^\]]*\]|[^:/]+)(?::([^/]*))?(?:/.*)?$");
            if (easy.Success && (easy.Groups[2].Success || dataSource.Contains("/")))
            {
                addresses.Add(new KeyValuePair<string, int>(easy.Groups[1].Value.Trim('[', ']'), ToPort(easy.Groups[2].Value)));
            }
            // A bare name is a TNS alias; without a tnsnames.ora it cannot be resolved.
            return addresses;
        }

        private static int ToPort(string value)
        {
            int port;
            return int.TryParse(value, out port) ? port : DefaultPort;
        }
    }
}
