// Part of the SQL Server stand-in: T-SQL data types, the values SQLite holds for them and SQL Server's conversions.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    /// <summary>A T-SQL type: base name in lower case, length (-1 for max), precision and scale.</summary>
    public sealed class SqlType
    {
        public readonly string Name;
        public readonly int Length, Precision, Scale;

        public SqlType(string name, int length = 0, int precision = 0, int scale = 0)
        {
            Name = name.ToLowerInvariant();
            if (Name == "integer") Name = "int";
            if (Name == "rowversion") Name = "timestamp";
            if (Name == "dec") Name = "decimal";
            if (Name == "character") Name = "char";
            if (Name == "double precision") Name = "float";
            Length = length; Precision = precision; Scale = scale;
            if ((Name == "decimal" || Name == "numeric") && Precision == 0) { Precision = 18; }
            // A char, varchar, nchar or nvarchar with no length always gets length 1 here, even
            // when the type comes from CAST or CONVERT, where SQL Server gives 30. xml and
            // sql_variant count as strings and also get length 1, so Convert cuts their text to
            // one character, which SQL Server does not do.
            if (IsString && Length == 0) Length = (Name == "text" || Name == "ntext") ? -1 : 1;
            if ((Name == "varbinary" || Name == "binary") && Length == 0) Length = 1;
            if (Name == "image") Length = -1;
        }

        public static readonly SqlType Int = new SqlType("int"), BigInt = new SqlType("bigint"), Bit = new SqlType("bit"),
            Float = new SqlType("float"), DateTime = new SqlType("datetime"), Date = new SqlType("date"),
            Time = new SqlType("time", 0, 0, 7), NVarChar = new SqlType("nvarchar", 4000), NVarCharMax = new SqlType("nvarchar", -1),
            VarChar = new SqlType("varchar", 8000), VarBinaryMax = new SqlType("varbinary", -1), Guid = new SqlType("uniqueidentifier"),
            Money = new SqlType("money"), Decimal = new SqlType("decimal", 0, 38, 10);

        public bool IsString => Name is "char" or "varchar" or "nchar" or "nvarchar" or "text" or "ntext" or "xml" or "sysname" or "sql_variant";
        public bool IsUnicode => Name is "nchar" or "nvarchar" or "ntext" or "xml" or "sysname";
        public bool IsInteger => Name is "int" or "bigint" or "smallint" or "tinyint";
        public bool IsExact => IsInteger || Name is "decimal" or "numeric" or "money" or "smallmoney" || Name == "bit";
        public bool IsNumeric => IsExact || Name is "float" or "real";
        public bool IsDateTime => Name is "datetime" or "smalldatetime" or "datetime2" or "datetimeoffset";
        public bool IsDateLike => IsDateTime || Name == "date" || Name == "time";
        public bool IsBinary => Name is "binary" or "varbinary" or "image" or "timestamp";

        /// <summary>Data type precedence (higher wins) as SQL Server applies it to mixed operands.</summary>
        public int Precedence => Name switch
        {
            "datetimeoffset" => 30, "datetime2" => 29, "datetime" => 28, "smalldatetime" => 27, "date" => 26, "time" => 25,
            "float" => 24, "real" => 23, "decimal" => 22, "numeric" => 22, "money" => 21, "smallmoney" => 20,
            "bigint" => 19, "int" => 18, "smallint" => 17, "tinyint" => 16, "bit" => 15, "ntext" => 14, "text" => 13,
            "image" => 12, "timestamp" => 11, "uniqueidentifier" => 10, "nvarchar" => 9, "sysname" => 9, "nchar" => 8,
            "varchar" => 7, "char" => 6, "varbinary" => 5, "binary" => 4, _ => 0
        };

        public static SqlType Higher(SqlType a, SqlType b)
        {
            if (a == null) return b;
            if (b == null) return a;
            // Ties keep a. Precedence gives xml and sql_variant 0, so they lose to every other
            // type here, while SQL Server ranks both above all system types.
            return b.Precedence > a.Precedence ? b : a;
        }

        public override string ToString()
        {
            if (Name is "decimal" or "numeric") return $"{Name}({Precision},{Scale})";
            if ((IsString || Name is "binary" or "varbinary") && Name is not ("text" or "ntext" or "xml" or "sysname" or "sql_variant"))
                return Name + "(" + (Length < 0 ? "max" : Length.ToString()) + ")";
            return Name;
        }

        public static SqlType From(DataTypeReference dt)
        {
            if (dt == null) return null;
            string name = dt.Name?.BaseIdentifier.Value ?? (dt as SqlDataTypeReference)?.SqlDataTypeOption.ToString() ?? "sql_variant";
            var pars = (dt as ParameterizedDataTypeReference)?.Parameters;
            int a = 0, b = 0;
            if (pars != null && pars.Count > 0)
            {
                a = pars[0] is Literal l0 && l0.LiteralType == LiteralType.Max ? -1 : int.Parse(((Literal)pars[0]).Value);
                if (pars.Count > 1) b = int.Parse(((Literal)pars[1]).Value);
            }
            string n = name.ToLowerInvariant();
            if (n is "decimal" or "numeric" or "dec") return new SqlType(n, 0, pars?.Count > 0 ? a : 18, b);
            if (n is "float") return new SqlType(pars?.Count > 0 && a <= 24 ? "real" : "float");
            if (n is "time" or "datetime2" or "datetimeoffset") return new SqlType(n, 0, 0, pars?.Count > 0 ? a : 7);
            if (n == "sysname") return new SqlType("nvarchar", 128);
            return new SqlType(n, a);
        }

        /// <summary>Parses a type written as in a column definition, e.g. "nvarchar(50)" or "decimal(18,2)".</summary>
        public static SqlType Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            text = text.Trim();
            int p = text.IndexOf('(');
            string name = (p < 0 ? text : text.Substring(0, p)).Trim().Trim('[', ']');
            if (name.Equals("INTEGER", StringComparison.OrdinalIgnoreCase)) return Int;
            if (p < 0) return name.Equals("sysname", StringComparison.OrdinalIgnoreCase) ? new SqlType("nvarchar", 128) : new SqlType(name, name.ToLowerInvariant() is "time" or "datetime2" ? 0 : 0, 0, name.ToLowerInvariant() is "time" or "datetime2" ? 7 : 0);
            var args = text.Substring(p + 1).TrimEnd(')', ' ').Split(',').Select(s => s.Trim()).ToArray();
            int a = args[0].Equals("max", StringComparison.OrdinalIgnoreCase) ? -1 : int.Parse(args[0]);
            int b = args.Length > 1 ? int.Parse(args[1]) : 0;
            string n = name.ToLowerInvariant();
            if (n is "decimal" or "numeric") return new SqlType(n, 0, a, b);
            if (n is "float") return new SqlType(a <= 24 ? "real" : "float");
            if (n is "time" or "datetime2" or "datetimeoffset") return new SqlType(n, 0, 0, a);
            return new SqlType(n, a);
        }

        /// <summary>The type of a value as SQLite returns it, for results whose type the translator could not tell.</summary>
        public static SqlType OfValue(object v)
        {
            switch (v)
            {
                case long l: return l is > int.MaxValue or < int.MinValue ? BigInt : Int;
                case int: return Int;
                case double: return Float;
                case byte[]: return VarBinaryMax;
                case string s: return LooksLikeDateTime(s) ? DateTime : NVarChar;
                default: return null;
            }
        }

        public static bool LooksLikeDateTime(string s) =>
            s.Length == 23 && s[4] == '-' && s[7] == '-' && s[10] == ' ' && s[13] == ':' && s[16] == ':' && s[19] == '.' && char.IsDigit(s[0]) && char.IsDigit(s[22]);

        // ---- values ----

        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static string DateTimeText(System.DateTime d) => d.ToString(DateTimeFormat, Inv);

        /// <summary>Converts a value (SQLite form, or a .NET value from TDS) to the SQLite form of type t, as CAST does.</summary>
        public static object Convert(object v, SqlType t, SqlType from = null)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (t == null) return Normalize(v);
            v = Normalize(v);
            try
            {
                if (t.IsInteger)
                {
                    long r;
                    switch (v)
                    {
                        case long l: r = l; break;
                        case double d: r = (long)Math.Truncate(d); break;
                        case string s:
                            s = s.Trim();
                            if (s.Length == 0) { r = 0; break; }
                            // A date source becomes whole days since 1900-01-01, with the fraction
                            // of a day dropped. SQL Server's CAST of a datetime to int instead
                            // rounds from noon up to the next day. A string shaped like yyyy-MM-dd
                            // HH:mm:ss.fff is also read as a date here with no date source type,
                            // where SQL Server fails with 245.
                            if (from != null && from.IsDateLike || LooksLikeDateTime(s)) { r = (long)(ParseDateTime(s) - new System.DateTime(1900, 1, 1)).TotalDays; break; }
                            if (!long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out r))
                                throw new TsqlError(245, $"Conversion failed when converting the {(from ?? NVarChar).Name} value '{s}' to data type {t.Name}.");
                            break;
                        case byte[] b: r = 0; foreach (var x in b) r = (r << 8) | x; break;
                        default: r = System.Convert.ToInt64(v); break;
                    }
                    if (t.Name == "int" && (r > int.MaxValue || r < int.MinValue) || t.Name == "smallint" && (r > short.MaxValue || r < short.MinValue) || t.Name == "tinyint" && (r > 255 || r < 0))
                        throw new TsqlError(8115, $"Arithmetic overflow error converting expression to data type {t.Name}.");
                    return r;
                }
                if (t.Name == "bit")
                {
                    switch (v)
                    {
                        case long l: return l != 0 ? 1L : 0L;
                        case double d: return d != 0 ? 1L : 0L;
                        case string s:
                            s = s.Trim();
                            if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L;
                            if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L;
                            if (double.TryParse(s, NumberStyles.Float, Inv, out var dd)) return dd != 0 ? 1L : 0L;
                            throw new TsqlError(245, $"Conversion failed when converting the {(from ?? NVarChar).Name} value '{s}' to data type bit.");
                    }
                    return System.Convert.ToBoolean(v) ? 1L : 0L;
                }
                if (t.IsNumeric)
                {
                    double d;
                    switch (v)
                    {
                        case long l: d = l; break;
                        case double x: d = x; break;
                        case string s:
                            s = s.Trim();
                            if (s.Length == 0 && t.Name is "float" or "real") { d = 0; break; }
                            if (from != null && from.IsDateLike || LooksLikeDateTime(s)) { d = (ParseDateTime(s) - new System.DateTime(1900, 1, 1)).TotalDays; break; }
                            // A leading $ is dropped for every numeric target, and
                            // NumberStyles.Float lets exponents through. SQL Server accepts the
                            // currency sign only for money and smallmoney, and it rejects a string
                            // like '1e5' for decimal and numeric.
                            if (!double.TryParse(s.TrimStart('$'), NumberStyles.Float, Inv, out d))
                                throw new TsqlError(8114, $"Error converting data type {(from ?? VarChar).Name} to {(t.Name == "decimal" ? "numeric" : t.Name)}.");
                            break;
                        default: d = System.Convert.ToDouble(v); break;
                    }
                    // Only the scale is applied and precision is not checked, so CAST(12345 AS
                    // decimal(3,0)) yields 12345 here, while SQL Server raises 8115 arithmetic
                    // overflow.
                    if (t.Name is "decimal" or "numeric") d = Math.Round(d, t.Scale, MidpointRounding.AwayFromZero);
                    if (t.Name is "money" or "smallmoney") d = Math.Round(d, 4, MidpointRounding.AwayFromZero);
                    if (t.Name is "float" or "real") return d;
                    return d == Math.Floor(d) && Math.Abs(d) < 9e15 ? (object)(long)d : d;
                }
                if (t.IsDateLike)
                {
                    System.DateTime dt;
                    switch (v)
                    {
                        case long l: dt = new System.DateTime(1900, 1, 1).AddDays(l); break;
                        case double d: dt = new System.DateTime(1900, 1, 1).AddDays(d); break;
                        case string s: dt = from?.Name == "time" ? ParseDateTime(s) : ParseDateTime(s); break;
                        default: throw new TsqlError(529, $"Explicit conversion from data type {from?.Name ?? "varbinary"} to {t.Name} is not allowed.");
                    }
                    return DateValue(dt, t);
                }
                if (t.IsString)
                {
                    string s = ToText(v, from);
                    if (t.Length > 0 && s.Length > t.Length) s = s.Substring(0, t.Length);
                    return s;
                }
                if (t.IsBinary)
                {
                    byte[] b = v switch
                    {
                        byte[] x => x,
                        string s => from != null && from.IsUnicode || from == null ? Encoding.Unicode.GetBytes(s) : Encoding.Latin1.GetBytes(s),
                        long l => t.Length is > 0 and < 8 ? BitConverter.GetBytes(l).Reverse().Skip(8 - t.Length).ToArray() : BitConverter.GetBytes((int)l).Reverse().ToArray(),
                        _ => new byte[0]
                    };
                    if (t.Length > 0 && b.Length > t.Length) b = b.Take(t.Length).ToArray();
                    return b;
                }
                if (t.Name == "uniqueidentifier")
                {
                    string s = v is byte[] b ? new Guid(b).ToString() : v.ToString();
                    if (!System.Guid.TryParse(s.Trim(), out var g))
                        throw new TsqlError(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
                    return g.ToString().ToUpperInvariant();
                }
            }
            catch (TsqlError) { throw; }
            catch (FormatException) { throw new TsqlError(241, "Conversion failed when converting date and/or time from character string."); }
            catch (OverflowException) { throw new TsqlError(8115, $"Arithmetic overflow error converting expression to data type {t.Name}."); }
            return v;
        }

        /// <summary>Brings a .NET value to the form SQLite stores: long, double, string, byte[] or DBNull.</summary>
        public static object Normalize(object v)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                case DBNull: return v;
                case long or double or string or byte[]: return v;
                case bool b: return b ? 1L : 0L;
                case int or short or byte or sbyte or ushort or uint: return System.Convert.ToInt64(v);
                case ulong u: return (long)u;
                case float f: return (double)f;
                case decimal m: return m == Math.Floor(m) && Math.Abs(m) < 9e15m ? (object)(long)m : (double)m;
                case System.DateTime d: return DateTimeText(d);
                case DateTimeOffset o: return DateTimeText(o.DateTime);
                case TimeSpan ts: return new System.DateTime(1900, 1, 1).Add(ts).ToString("HH:mm:ss.fffffff", Inv);
                case Guid g: return g.ToString().ToUpperInvariant();
                case char c: return c.ToString();
                default: return v.ToString();
            }
        }

        /// <summary>
        /// datetime2 and datetimeoffset take the default branch, so their text keeps three
        /// fractional digits rounded to 1/300 s and no offset. SQL Server keeps up to 7 digits for
        /// datetime2 and keeps the offset for datetimeoffset. time always gets 7 fractional digits
        /// here, whatever its scale.
        /// </summary>
        public static object DateValue(System.DateTime dt, SqlType t) => t.Name switch
        {
            "date" => dt.ToString("yyyy-MM-dd", Inv),
            "time" => dt.ToString("HH:mm:ss.fffffff", Inv),
            "smalldatetime" => DateTimeText(new System.DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0).AddMinutes(dt.Second >= 30 ? 1 : 0)),
            _ => DateTimeText(RoundDateTime(dt))
        };

        /// <summary>datetime keeps 1/300 of a second: milliseconds end in 0, 3 or 7.</summary>
        public static System.DateTime RoundDateTime(System.DateTime dt)
        {
            long ticks = dt.Ticks % TimeSpan.TicksPerSecond;
            long units = (long)Math.Round(ticks * 300.0 / TimeSpan.TicksPerSecond, MidpointRounding.AwayFromZero);
            return new System.DateTime(dt.Ticks - ticks).AddTicks((long)Math.Round(units * TimeSpan.TicksPerSecond / 300.0 / TimeSpan.TicksPerMillisecond) * TimeSpan.TicksPerMillisecond);
        }

        /// <summary>Text of a value as CAST(v AS nvarchar) gives it (style 0).</summary>
        public static string ToText(object v, SqlType from = null)
        {
            switch (v)
            {
                case null or DBNull: return null;
                case string s:
                    if (from != null && from.IsDateLike) return FormatDate(ParseDateTime(s), 0, from);
                    return s;
                case long l:
                    if (from?.Name is "money" or "smallmoney") return l.ToString("0.00", Inv);
                    if (from?.Name is "decimal" or "numeric" && from.Scale > 0) return l.ToString("0." + new string('0', from.Scale), Inv);
                    return l.ToString(Inv);
                case double d:
                    if (from?.Name is "decimal" or "numeric") return d.ToString("0." + new string('0', Math.Max(from.Scale, 0)), Inv).TrimEnd('.');
                    if (from?.Name is "money" or "smallmoney") return d.ToString("0.00", Inv);
                    return FloatText(d);
                case byte[] b: return Encoding.Unicode.GetString(b);
                default: return v.ToString();
            }
        }

        /// <summary>float to text as SQL Server's style 0: up to 6 significant digits, scientific notation when large.</summary>
        public static string FloatText(double d)
        {
            if (d == Math.Floor(d) && Math.Abs(d) < 1e15)
            {
                if (Math.Abs(d) < 1e6) return ((long)d).ToString(Inv);
            }
            else if (Math.Abs(d) >= 1e-4 && Math.Abs(d) < 1e6) return Math.Round(d, 6 - (int)Math.Floor(Math.Log10(Math.Abs(d))) - 1 < 0 ? 0 : 6 - (int)Math.Floor(Math.Log10(Math.Abs(d))) - 1).ToString("0.######", Inv);
            string e = d.ToString("0.#####e+000", Inv);
            return e;
        }

        static readonly string[] Months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

        /// <summary>CONVERT(varchar, date, style).</summary>
        public static string FormatDate(System.DateTime d, int style, SqlType from = null)
        {
            string mon = Months[d.Month - 1];
            string h12 = (d.Hour % 12 == 0 ? 12 : d.Hour % 12).ToString(Inv);
            string ampm = d.Hour < 12 ? "AM" : "PM";
            string ms = d.ToString("fff", Inv);
            // Only date and time keep their ISO text for styles 0 and 100. datetime2 and
            // datetimeoffset get the 'Dec 13 2026 10:00AM' form, while SQL Server gives both ISO
            // text with fractional seconds under style 0.
            if (from?.Name == "date" && style is 0 or 100) return d.ToString("yyyy-MM-dd", Inv);
            if (from?.Name == "time" && style is 0 or 100) return d.ToString("HH:mm:ss.fffffff", Inv);
            switch (style)
            {
                case 0: case 100: return $"{mon} {d.Day,2} {d.Year} {h12,2}:{d:mm}{ampm}";
                case 1: return d.ToString("MM/dd/yy", Inv);
                case 101: return d.ToString("MM/dd/yyyy", Inv);
                case 2: return d.ToString("yy.MM.dd", Inv);
                case 102: return d.ToString("yyyy.MM.dd", Inv);
                case 3: return d.ToString("dd/MM/yy", Inv);
                case 103: return d.ToString("dd/MM/yyyy", Inv);
                case 4: return d.ToString("dd.MM.yy", Inv);
                case 104: return d.ToString("dd.MM.yyyy", Inv);
                case 5: return d.ToString("dd-MM-yy", Inv);
                case 105: return d.ToString("dd-MM-yyyy", Inv);
                case 6: return $"{d:dd} {mon} {d:yy}";
                case 106: return $"{d:dd} {mon} {d:yyyy}";
                case 7: return $"{mon} {d:dd}, {d:yy}";
                case 107: return $"{mon} {d:dd}, {d:yyyy}";
                case 8: case 108: case 24: return d.ToString("HH:mm:ss", Inv);
                case 9: case 109: return $"{mon} {d.Day,2} {d.Year} {h12,2}:{d:mm}:{d:ss}:{ms}{ampm}";
                case 10: return d.ToString("MM-dd-yy", Inv);
                case 110: return d.ToString("MM-dd-yyyy", Inv);
                case 11: return d.ToString("yy/MM/dd", Inv);
                case 111: return d.ToString("yyyy/MM/dd", Inv);
                case 12: return d.ToString("yyMMdd", Inv);
                case 112: return d.ToString("yyyyMMdd", Inv);
                case 13: case 113: return $"{d:dd} {mon} {d:yyyy} {d:HH}:{d:mm}:{d:ss}:{ms}";
                case 14: case 114: return d.ToString("HH:mm:ss:fff", Inv);
                case 20: case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                case 21: case 121: case 25: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
                case 22: return d.ToString("MM/dd/yy", Inv) + $" {h12,2}:{d:mm}:{d:ss} {ampm}";
                case 23: return d.ToString("yyyy-MM-dd", Inv);
                case 126: case 127: return d.Millisecond == 0 ? d.ToString("yyyy-MM-ddTHH:mm:ss", Inv) : d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
                default: throw new TsqlError(281, $"{style} is not a valid style number when converting from datetime to a character string.");
            }
        }

        static readonly string[] IsoFormats = {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss",
            "yyyy-MM-ddTHH:mm", "yyyyMMdd", "yyyyMMdd HH:mm:ss.FFFFFFF", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm", "HH:mm:ss.FFFFFFF", "HH:mm:ss", "HH:mm",
            "yyyy-MM-dd HH:mm:ss:fff", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss", "yyyy.MM.dd" };

        /// <summary>Reads a date as SQL Server does from a string (language us_english, dateformat mdy).</summary>
        public static System.DateTime ParseDateTime(string s)
        {
            s = s.Trim();
            if (s.Length == 0) return new System.DateTime(1900, 1, 1);
            if (System.DateTime.TryParseExact(s, IsoFormats, Inv, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out var d))
                return d.Year == 1 && d.Month == 1 && d.Day == 1 && !s.StartsWith("0001") ? new System.DateTime(1900, 1, 1).Add(d.TimeOfDay) : d;
            if (TryParseLoose(s, out d)) return d;
            throw new TsqlError(241, "Conversion failed when converting date and/or time from character string.");
        }

        public static bool TryParseDateTime(string s, out System.DateTime d)
        {
            try { d = ParseDateTime(s); return true; } catch (TsqlError) { d = default; return false; }
        }

        static bool TryParseLoose(string s, out System.DateTime d)
        {
            // "Dec 13 2026 10:00AM", "Dec 13 2026 10:00:00", "13 Dec 2026", "12/13/2026 10:00:00 PM", "12-13-2026"
            string t = System.Text.RegularExpressions.Regex.Replace(s, @"(\d)(AM|PM|am|pm)$", "$1 $2");
            t = System.Text.RegularExpressions.Regex.Replace(t, @"(\d{1,2}:\d{2}:\d{2}):(\d{1,3})", "$1.$2");
            t = System.Text.RegularExpressions.Regex.Replace(t, @"\s+", " ");
            return System.DateTime.TryParse(t, Inv, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out d)
                && (d = d.Year == 1 ? new System.DateTime(1900, 1, 1).Add(d.TimeOfDay) : d) != default;
        }

        /// <summary>CONVERT(datetime, string, style) for the day-month orders styles give.</summary>
        public static System.DateTime ParseDateTime(string s, int style)
        {
            string[] f = (style % 100) switch
            {
                3 => new[] { "dd/MM/yyyy", "d/M/yyyy", "dd/MM/yy", "dd/MM/yyyy HH:mm:ss", "d/M/yyyy H:mm:ss", "dd/MM/yyyy HH:mm", "d/M/yyyy h:mm:ss tt", "dd/MM/yyyy hh:mm tt" },
                4 => new[] { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy" },
                5 => new[] { "dd-MM-yyyy", "d-M-yyyy", "dd-MM-yy", "dd-MM-yyyy HH:mm:ss", "dd-MM-yyyy HH:mm" },
                6 => new[] { "dd MMM yyyy", "d MMM yyyy", "dd MMM yy" },
                _ => null
            };
            s = s.Trim();
            if (f != null && System.DateTime.TryParseExact(s, f, Inv, DateTimeStyles.AllowWhiteSpaces, out var d)) return d;
            return ParseDateTime(s);
        }
    }

    /// <summary>An error raised as SQL Server raises it: number, severity, state and English text.</summary>
    public class TsqlError : Exception
    {
        public int Number, Class = 16, State = 1, Line = 1;
        public string Procedure = "";
        public TsqlError(int number, string message, int cls = 16, int state = 1) : base(message) { Number = number; Class = cls; State = state; }
    }
}
