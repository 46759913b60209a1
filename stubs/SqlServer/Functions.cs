// Part of the SQL Server stand-in: T-SQL built-in functions registered as SQLite functions (dates, CONVERT styles, strings, LIKE).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Registers T-SQL built-in functions (dates, CONVERT styles, strings, math, LIKE, metadata
    /// lookups) as SQLite functions on one connection. Each function goes through F, which turns a
    /// null result into DBNull and, when a TsqlError is thrown, stores it in the Session's
    /// PendingError before rethrowing. The public helpers Fit, ConvertValue, Add, Sub and Arith can
    /// also be called directly. Type names that arrive as text are parsed once and cached, and LIKE
    /// patterns become cached case-insensitive regular expressions.
    /// </summary>
    public static class Functions
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly CultureInfo English = CultureInfo.InvariantCulture;
        static readonly ConcurrentDictionary<string, SqlType> types = new ConcurrentDictionary<string, SqlType>();
        static readonly ConcurrentDictionary<string, Regex> likes = new ConcurrentDictionary<string, Regex>();

        static SqlType T(object o) => o is string s ? types.GetOrAdd(s, SqlType.Parse) : null;
        static bool Null(object o) => o == null || o is DBNull;
        static long L(object o) => o switch { long l => l, double d => (long)d, string s => (long)SqlType.Convert(s, SqlType.BigInt), _ => Convert.ToInt64(o) };
        static double Dbl(object o) => o switch { long l => l, double d => d, string s => Convert.ToDouble(SqlType.Convert(s, SqlType.Float)), _ => Convert.ToDouble(o) };
        static string S(object o) => Null(o) ? null : SqlType.ToText(o);

        static DateTime D(object v) => v switch
        {
            string s => SqlType.ParseDateTime(s),
            long l => new DateTime(1900, 1, 1).AddDays(l),
            double d => new DateTime(1900, 1, 1).AddDays(d),
            _ => throw new TsqlError(206, "Operand type clash: varbinary is incompatible with datetime")
        };

        static void F(SqliteConnection c, Session s, string name, Func<object[], object> f, bool deterministic = true)
        {
            c.CreateFunction(name, (object[] a) =>
            {
                try { return f(a) ?? DBNull.Value; }
                catch (TsqlError e) { s.PendingError = e; throw; }
            }, deterministic);
        }

        public static void Register(SqliteConnection c, Session s)
        {
            F(c, s, "tsql_getdate", _ => SqlType.DateTimeText(SqlType.RoundDateTime(DateTime.Now)), false);
            F(c, s, "tsql_getutcdate", _ => SqlType.DateTimeText(SqlType.RoundDateTime(DateTime.UtcNow)), false);
            F(c, s, "tsql_convert", a => ConvertValue(T(a[0]), a[1], a[2] is long st ? (int)st : (int?)null, T(a[3]), a[4] is long tr && tr != 0));
            F(c, s, "tsql_var_set", a => { s.Assign((string)a[0], a[1], T(a[3]), (string)a[2]); return a[1]; }, false);
            F(c, s, "tsql_var_get", a => s.GetVariable((string)a[0]).Value, false);
            F(c, s, "tsql_add", a => Add(a[0], a[1], T(a[2]), T(a[3])));
            F(c, s, "tsql_sub", a => Sub(a[0], a[1], T(a[2]), T(a[3])));
            F(c, s, "tsql_div", a => Div(a[0], a[1], (long)a[2]));
            F(c, s, "tsql_dateadd", a => Null(a[1]) || Null(a[2]) ? null : SqlType.DateValue(DateAdd((string)a[0], L(a[1]), D(a[2])), T(a[3]) ?? SqlType.DateTime));
            F(c, s, "tsql_datediff", a => Null(a[1]) || Null(a[2]) ? null : (object)DateDiff((string)a[0], D(a[1]), D(a[2])));
            F(c, s, "tsql_datepart", a => Null(a[1]) ? null : (object)(long)DatePart((string)a[0], D(a[1])));
            F(c, s, "tsql_datename", a => Null(a[1]) ? null : DateName((string)a[0], D(a[1])));
            F(c, s, "tsql_eomonth", a =>
            {
                if (Null(a[0])) return null;
                var d = D(a[0]).AddMonths((int)L(a[1]));
                return new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month)).ToString("yyyy-MM-dd", Inv);
            });
            F(c, s, "tsql_datefromparts", a => a.Any(Null) ? null : new DateTime((int)L(a[0]), (int)L(a[1]), (int)L(a[2])).ToString("yyyy-MM-dd", Inv));
            F(c, s, "tsql_isdate", a => a[0] is string ds && SqlType.TryParseDateTime(ds, out _) ? 1L : 0L);
            F(c, s, "tsql_isnumeric", a => a[0] is long or double ? 1L
                : a[0] is string ns && ns.Trim().Length > 0 && double.TryParse(ns.Trim(), NumberStyles.Any, Inv, out _) ? 1L : 0L);
            F(c, s, "tsql_substring", a => Substring(a[0], a[1], a[2]));
            F(c, s, "tsql_left", a =>
            {
                if (Null(a[0]) || Null(a[1])) return null;
                long n = L(a[1]);
                if (n < 0) throw new TsqlError(536, "Invalid length parameter passed to the left function.");
                string v = S(a[0]); return v.Length <= n ? v : v.Substring(0, (int)n);
            });
            F(c, s, "tsql_right", a =>
            {
                if (Null(a[0]) || Null(a[1])) return null;
                long n = L(a[1]);
                if (n < 0) throw new TsqlError(536, "Invalid length parameter passed to the right function.");
                string v = S(a[0]); return v.Length <= n ? v : v.Substring(v.Length - (int)n);
            });
            F(c, s, "tsql_charindex", a =>
            {
                if (Null(a[0]) || Null(a[1])) return null;
                string find = S(a[0]), v = S(a[1]);
                int start = a.Length > 2 && !Null(a[2]) ? (int)Math.Max(1, L(a[2])) : 1;
                if (find.Length == 0 || start > v.Length) return 0L;
                // Matching here is always case-insensitive, so under a case-sensitive collation it
                // finds matches that SQL Server would not. SQL Server follows the collation of its
                // inputs.
                return (long)(v.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
            });
            F(c, s, "tsql_patindex", a =>
            {
                if (Null(a[0]) || Null(a[1])) return null;
                string p = S(a[0]);
                var m = LikeRegex(p.TrimStart('%').TrimEnd('%'), null, !p.StartsWith("%"), !p.EndsWith("%")).Match(S(a[1]));
                return m.Success ? m.Index + 1L : 0L;
            });
            F(c, s, "tsql_replace", a =>
            {
                if (Null(a[0]) || Null(a[1]) || Null(a[2])) return null;
                string f = S(a[1]);
                return f.Length == 0 ? S(a[0]) : S(a[0]).Replace(f, S(a[2]), StringComparison.OrdinalIgnoreCase);
            });
            F(c, s, "tsql_stuff", a =>
            {
                if (Null(a[0]) || Null(a[1]) || Null(a[2])) return null;
                string v = S(a[0]); long st = L(a[1]), n = L(a[2]);
                if (st < 1 || st > v.Length || n < 0) return null;
                int del = (int)Math.Min(n, v.Length - st + 1);
                return v.Remove((int)st - 1, del).Insert((int)st - 1, S(a[3]) ?? "");
            });
            F(c, s, "tsql_replicate", a =>
            {
                if (Null(a[0]) || Null(a[1])) return null;
                long n = L(a[1]);
                return n < 0 ? null : string.Concat(Enumerable.Repeat(S(a[0]), (int)n));
            });
            F(c, s, "tsql_reverse", a => Null(a[0]) ? null : new string(S(a[0]).Reverse().ToArray()));
            F(c, s, "tsql_upper", a => Null(a[0]) ? null : S(a[0]).ToUpperInvariant());
            F(c, s, "tsql_lower", a => Null(a[0]) ? null : S(a[0]).ToLowerInvariant());
            F(c, s, "tsql_concat_ws", a => Null(a[0]) ? null : string.Join(S(a[0]), a.Skip(1).Where(x => !Null(x)).Select(S)));
            F(c, s, "tsql_str", a =>
            {
                if (Null(a[0])) return null;
                int len = (int)L(a[1]), dec = (int)Math.Min(16, L(a[2]));
                string v = Math.Round(Dbl(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, Inv);
                return v.Length > len ? new string('*', len) : v.PadLeft(len);
            });
            F(c, s, "tsql_format", a =>
            {
                if (Null(a[0]) || Null(a[1])) return null;
                var t = T(a[2]);
                string fmt = S(a[1]);
                if (t != null && t.IsDateLike || a[0] is string fs && (SqlType.LooksLikeDateTime(fs) || t == null && SqlType.TryParseDateTime(fs, out _)))
                    return D(a[0]).ToString(fmt, English);
                return a[0] is long fl ? fl.ToString(fmt, English) : ((decimal)Dbl(a[0])).ToString(fmt, English);
            });
            F(c, s, "tsql_datalength", a =>
            {
                if (Null(a[0])) return null;
                var t = T(a[1]);
                return a[0] switch
                {
                    byte[] b => (long)b.Length,
                    string str => t != null && t.IsString && !t.IsUnicode ? str.Length : str.Length * 2L,
                    long => t?.Name switch { "bigint" => 8L, "smallint" => 2L, "tinyint" => 1L, "bit" => 1L, _ => 4L },
                    _ => 8L
                };
            });
            F(c, s, "tsql_round", a =>
            {
                if (Null(a[0]) || Null(a[1])) return null;
                int n = (int)L(a[1]); bool trunc = a.Length > 2 && !Null(a[2]) && L(a[2]) != 0;
                if (a[0] is long lv)
                {
                    if (n >= 0) return lv;
                    long p = (long)Math.Pow(10, -n);
                    return trunc ? lv / p * p : (long)(Math.Round((decimal)lv / p, MidpointRounding.AwayFromZero) * p);
                }
                decimal m = (decimal)Dbl(a[0]);
                if (n >= 0) return (double)(trunc ? Math.Truncate(m * Pow10(n)) / Pow10(n) : Math.Round(m, Math.Min(n, 28), MidpointRounding.AwayFromZero));
                decimal q = Pow10(-n);
                return (double)((trunc ? Math.Truncate(m / q) : Math.Round(m / q, MidpointRounding.AwayFromZero)) * q);
            });
            F(c, s, "tsql_math", a =>
            {
                if (Null(a[1])) return null;
                string f = (string)a[0];
                if (a[1] is long lv && f is "ceiling" or "floor" or "sign") return f == "sign" ? (long)Math.Sign(lv) : lv;
                double x = Dbl(a[1]);
                switch (f)
                {
                    case "ceiling": return Math.Ceiling(x);
                    case "floor": return Math.Floor(x);
                    case "sign": return (double)Math.Sign(x);
                    case "power":
                        double r = Math.Pow(x, Dbl(a[2]));
                        return a[1] is long ? (object)(long)r : r;
                    // A negative input gives NaN here, and log of zero gives negative infinity.
                    // SQL Server raises an invalid floating point operation error instead.
                    case "sqrt": return Math.Sqrt(x);
                    case "square": return x * x;
                    case "exp": return Math.Exp(x);
                    case "log": return Math.Log(x);
                    case "log10": return Math.Log10(x);
                    case "sin": return Math.Sin(x);
                    case "cos": return Math.Cos(x);
                    default: return Math.Tan(x);
                }
            });
            F(c, s, "tsql_newid", _ => Guid.NewGuid().ToString().ToUpperInvariant(), false);
            // Any seed argument is ignored, so RAND(seed) gives a new value on each call. In SQL
            // Server the same seed gives the same value.
            F(c, s, "tsql_rand", _ => Random.Shared.NextDouble(), false);
            F(c, s, "tsql_choose", a => Null(a[0]) ? null : L(a[0]) is long i && i >= 1 && i < a.Length ? a[i] : null);
            F(c, s, "tsql_like", a =>
            {
                if (Null(a[0]) || Null(a[1])) return null;
                // The match is always case-insensitive here, whereas SQL Server decides case
                // sensitivity by collation.
                return LikeRegex(S(a[1]), Null(a[2]) ? null : S(a[2]), true, true).IsMatch(S(a[0])) ? 1L : 0L;
            });
            F(c, s, "tsql_xml", a => Xml(a[0], T(a[1])));
            F(c, s, "tsql_xml_value", a => Null(a[0]) ? null : System.Net.WebUtility.HtmlDecode(S(a[0])));
            F(c, s, "tsql_object_id", a => s.ObjectIdOf(S(a[0]), a.Length > 1 ? S(a[1]) : null), false);
            F(c, s, "tsql_object_name", a => Null(a[0]) ? null : s.ObjectNameOf(L(a[0])), false);
            F(c, s, "tsql_col_length", a => s.ColumnLength(S(a[0]), S(a[1])), false);
            F(c, s, "tsql_ident_current", a => s.IdentCurrent(S(a[0])), false);
            F(c, s, "tsql_db_name", a => s.DatabaseName(L(a[0])), false);
            F(c, s, "tsql_db_id", a => s.DatabaseId(S(a[0])), false);
            // Every property here is a fixed value or the local machine name, and unknown names
            // give null. SQL Server reports the values of the running instance.
            F(c, s, "tsql_serverproperty", a => (S(a[0]) ?? "").ToLowerInvariant() switch
            {
                "productversion" => "15.0.4153.1", "productlevel" => "RTM", "edition" => "Developer Edition (64-bit)", "engineedition" => 3L,
                "servername" or "machinename" => Environment.MachineName, "collation" => "SQL_Latin1_General_CP1_CI_AS", _ => null
            });
            F(c, s, "tsql_hashbytes", a =>
            {
                if (Null(a[1])) return null;
                byte[] data = a[1] is byte[] b ? b : Encoding.Unicode.GetBytes(S(a[1]));
                return S(a[0]).ToUpperInvariant() switch
                {
                    "MD5" => MD5.HashData(data), "SHA1" or "SHA" => SHA1.HashData(data), "SHA2_256" => SHA256.HashData(data),
                    "SHA2_512" => SHA512.HashData(data), _ => null
                };
            });
            F(c, s, "tsql_fit", a => Fit(a[0], new SqlType("nvarchar", (int)(long)a[1])));
            F(c, s, "tsql_udf", a => s.CallScalarFunction((string)a[0], a.Skip(1).ToArray()), false);
        }

        /// <summary>A value for a character or binary column of limited length: longer values (not counting trailing spaces) raise error 8152.</summary>
        public static object Fit(object v, SqlType t)
        {
            if (t == null || t.Length <= 0 || !(t.IsString || t.IsBinary) || t.Name is "text" or "ntext" or "xml" or "image") return v;
            if (v is string s && s.Length > t.Length)
            {
                if (s.TrimEnd(' ').Length > t.Length) throw new TsqlError(8152, "String or binary data would be truncated.");
                return s.Substring(0, t.Length);
            }
            if (v is byte[] b && b.Length > t.Length) throw new TsqlError(8152, "String or binary data would be truncated.");
            return v;
        }

        static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

        /// <summary>CAST and CONVERT, with CONVERT's date styles in both directions.</summary>
        public static object ConvertValue(SqlType t, object v, int? style, SqlType from, bool tryOnly)
        {
            if (Null(v)) return DBNull.Value;
            try
            {
                if (t.IsString)
                {
                    string r;
                    if (v is string ds && (from != null && from.IsDateLike || from == null && SqlType.LooksLikeDateTime(ds)))
                        r = SqlType.FormatDate(SqlType.ParseDateTime(ds), style ?? 0, from ?? SqlType.DateTime);
                    else if (v is byte[] b && style is 1 or 2)
                        r = (style == 1 ? "0x" : "") + Convert.ToHexString(b);
                    else if (v is byte[] b2)
                        r = t.IsUnicode ? Encoding.Unicode.GetString(b2) : Encoding.Latin1.GetString(b2);
                    else r = SqlType.ToText(v, from);
                    if (t.Length > 0 && r.Length > t.Length)
                    {
                        if (v is long && (from == null || from.IsInteger)) return "*";
                        r = r.Substring(0, t.Length);
                    }
                    return r;
                }
                if (t.IsDateLike && v is string s && style is int st && st != 0)
                    return SqlType.DateValue(SqlType.ParseDateTime(s, st), t);
                return SqlType.Convert(v, t, from);
            }
            catch (TsqlError) when (tryOnly) { return DBNull.Value; }
        }

        static bool IsDate(object v, SqlType t) => t != null ? t.IsDateLike : v is string s && SqlType.LooksLikeDateTime(s);

        static object Number(object v, SqlType t, SqlType other)
        {
            if (v is string s)
            {
                s = s.Trim();
                if (long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out var l)) return l;
                if (double.TryParse(s, NumberStyles.Float, Inv, out var d)) return d;
                string target = other?.Name ?? "int";
                throw new TsqlError(245, $"Conversion failed when converting the {(t?.IsString == true ? t.Name : "varchar")} value '{s}' to data type {target}.");
            }
            return v;
        }

        /// <summary>T-SQL "+": text joined to text, a number of days added to a date, otherwise arithmetic (text converted to a number).</summary>
        public static object Add(object a, object b, SqlType ta, SqlType tb)
        {
            if (Null(a) || Null(b)) return DBNull.Value;
            if (IsDate(a, ta) && !IsDate(b, tb)) return SqlType.DateValue(D(a).AddDays(Dbl(b)), ta ?? SqlType.DateTime);
            if (IsDate(b, tb) && !IsDate(a, ta)) return SqlType.DateValue(D(b).AddDays(Dbl(a)), tb ?? SqlType.DateTime);
            if (IsDate(a, ta) && IsDate(b, tb)) return SqlType.DateTimeText(D(a).Add(D(b) - new DateTime(1900, 1, 1)));
            bool sa = ta != null ? ta.IsString : a is string, sb = tb != null ? tb.IsString : b is string;
            if (sa && sb) return S(a) + S(b);
            return Arith(Number(a, ta, tb), Number(b, tb, ta), '+');
        }

        public static object Sub(object a, object b, SqlType ta, SqlType tb)
        {
            if (Null(a) || Null(b)) return DBNull.Value;
            if (IsDate(a, ta) && IsDate(b, tb)) return SqlType.DateTimeText(new DateTime(1900, 1, 1).Add(D(a) - D(b)));
            if (IsDate(a, ta)) return SqlType.DateValue(D(a).AddDays(-Dbl(b)), ta ?? SqlType.DateTime);
            return Arith(Number(a, ta, tb), Number(b, tb, ta), '-');
        }

        public static object Arith(object a, object b, char op)
        {
            if (Null(a) || Null(b)) return DBNull.Value;
            a = Number(a, null, null); b = Number(b, null, null);
            if (a is long x && b is long y)
            {
                try
                {
                    return op switch
                    {
                        '+' => checked(x + y), '-' => checked(x - y), '*' => checked(x * y),
                        '/' => y == 0 ? throw new TsqlError(8134, "Divide by zero error encountered.") : x / y,
                        _ => y == 0 ? throw new TsqlError(8134, "Divide by zero error encountered.") : x % y
                    };
                }
                catch (OverflowException) { throw new TsqlError(8115, "Arithmetic overflow error converting expression to data type int."); }
            }
            double p = Dbl(a), q = Dbl(b);
            return op switch
            {
                '+' => p + q, '-' => p - q, '*' => p * q,
                '/' => q == 0 ? throw new TsqlError(8134, "Divide by zero error encountered.") : p / q,
                _ => q == 0 ? throw new TsqlError(8134, "Divide by zero error encountered.") : p % q
            };
        }

        /// <summary>mode 0: division with decimals; 1: integer division; 2: as the operands' values are; 3: modulo.</summary>
        static object Div(object a, object b, long mode)
        {
            if (Null(a) || Null(b)) return DBNull.Value;
            a = Number(a, null, null); b = Number(b, null, null);
            if (mode == 3) return Arith(a, b, '%');
            if (mode == 1 || mode == 2 && a is long && b is long) return Arith(a, b, '/');
            double q = Dbl(b);
            if (q == 0) throw new TsqlError(8134, "Divide by zero error encountered.");
            return Dbl(a) / q;
        }

        static string Part(string p) => p switch
        {
            "yy" or "yyyy" => "year", "qq" or "q" => "quarter", "mm" or "m" => "month", "dy" or "y" => "dayofyear", "dd" or "d" => "day",
            "wk" or "ww" => "week", "dw" or "w" => "weekday", "hh" => "hour", "mi" or "n" => "minute", "ss" or "s" => "second",
            "ms" => "millisecond", "mcs" => "microsecond", "ns" => "nanosecond", "isowk" or "isoww" => "iso_week", _ => p
        };

        static DateTime DateAdd(string part, long n, DateTime d) => Part(part) switch
        {
            "year" => d.AddYears((int)n), "quarter" => d.AddMonths((int)n * 3), "month" => d.AddMonths((int)n),
            "dayofyear" or "day" or "weekday" => d.AddDays(n), "week" => d.AddDays(7 * n), "hour" => d.AddHours(n),
            "minute" => d.AddMinutes(n), "second" => d.AddSeconds(n), "millisecond" => d.AddMilliseconds(n),
            _ => throw new TsqlError(155, $"'{part}' is not a recognized dateadd option.")
        };

        static long DateDiff(string part, DateTime a, DateTime b)
        {
            DateTime Trunc(DateTime x, long unit) => new DateTime(x.Ticks - x.Ticks % unit);
            switch (Part(part))
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
                case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "dayofyear": case "day": case "weekday": return (long)(b.Date - a.Date).TotalDays;
                case "week": return (long)(b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7;
                case "hour": return (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)).TotalHours;
                case "minute": return (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)).TotalMinutes;
                case "second": return (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)).TotalSeconds;
                case "millisecond": return (long)Math.Round((b - a).TotalMilliseconds);
                case "microsecond": return (b - a).Ticks / 10;
                case "nanosecond": return (b - a).Ticks * 100;
            }
            throw new TsqlError(155, $"'{part}' is not a recognized datediff option.");
        }

        static int DatePart(string part, DateTime d)
        {
            switch (Part(part))
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "day": return d.Day;
                case "week": return (d.DayOfYear - 1 + (int)new DateTime(d.Year, 1, 1).DayOfWeek) / 7 + 1;
                // Sunday is always 1 here, whatever SET DATEFIRST says. SQL Server numbers
                // weekdays from the DATEFIRST setting.
                case "weekday": return (int)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                case "millisecond": return d.Millisecond;
                case "iso_week": return ISOWeek.GetWeekOfYear(d);
            }
            throw new TsqlError(155, $"'{part}' is not a recognized datepart option.");
        }

        static string DateName(string part, DateTime d) => Part(part) switch
        {
            "month" => d.ToString("MMMM", English),
            "weekday" => d.ToString("dddd", English),
            _ => DatePart(part, d).ToString(Inv)
        };

        static object Substring(object v, object start, object len)
        {
            if (Null(v) || Null(start) || Null(len)) return DBNull.Value;
            long st = L(start), n = L(len);
            if (n < 0) throw new TsqlError(537, "Invalid length parameter passed to the LEFT or SUBSTRING function.");
            if (v is byte[] b)
            {
                long bs = Math.Max(st, 1), be = Math.Min(st + n, b.Length + 1);
                return be <= bs ? new byte[0] : b.Skip((int)bs - 1).Take((int)(be - bs)).ToArray();
            }
            string s = S(v);
            long from = Math.Max(st, 1), end = Math.Min(st + n, s.Length + 1);
            return end <= from ? "" : s.Substring((int)from - 1, (int)(end - from));
        }

        /// <summary>A LIKE pattern (%, _, [a-z], [^x], ESCAPE) as a case-insensitive regular expression.</summary>
        static Regex LikeRegex(string pattern, string escape, bool anchorStart, bool anchorEnd)
        {
            string key = pattern + "\u0001" + escape + anchorStart + anchorEnd;
            if (likes.Count > 10000) likes.Clear();
            return likes.GetOrAdd(key, _ =>
            {
                var sb = new StringBuilder(anchorStart ? "^" : "");
                for (int i = 0; i < pattern.Length; i++)
                {
                    char ch = pattern[i];
                    if (escape != null && escape.Length > 0 && ch == escape[0] && i + 1 < pattern.Length) { sb.Append(Regex.Escape(pattern[++i].ToString())); continue; }
                    if (ch == '%') sb.Append(".*");
                    else if (ch == '_') sb.Append('.');
                    else if (ch == '[')
                    {
                        int close = pattern.IndexOf(']', i + 1);
                        if (close < 0) { sb.Append("\\["); continue; }
                        string body = pattern.Substring(i + 1, close - i - 1);
                        bool neg = body.StartsWith("^");
                        if (neg) body = body.Substring(1);
                        sb.Append('[').Append(neg ? "^" : "").Append(body.Replace("\\", "\\\\").Replace("[", "\\[")).Append(']');
                        i = close;
                    }
                    else sb.Append(Regex.Escape(ch.ToString()));
                }
                if (anchorEnd) sb.Append('$');
                return new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            });
        }

        static object Xml(object v, SqlType t)
        {
            if (Null(v)) return null;
            if (v is byte[] b) return Convert.ToBase64String(b);
            if (v is string s && (t != null && t.IsDateLike || t == null && SqlType.LooksLikeDateTime(s)))
                return SqlType.ParseDateTime(s).ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
            string text = v is double d ? d.ToString("R", Inv) : SqlType.ToText(v, t);
            if (t?.Name == "xml") return text;
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\r", "&#x0D;");
        }
    }
}
