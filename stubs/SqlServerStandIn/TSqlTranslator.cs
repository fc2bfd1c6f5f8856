// SQL Server stand-in: Microsoft SQL Server can't be had here, so MariaDB takes its place. This class turns the T-SQL
// text of a command into MariaDB SQL: ISNULL, GETDATE(), LEN, REPLICATE, CONVERT/CAST types, WITH (NOLOCK), TOP n,
// SELECT alias = expr, SELECT @v = expr, + on strings, #temp tables and SELECT ... INTO, UPDATE ... FROM, DECLARE,
// dbo.FRD_StringSplit, statements without ';'.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ElvoNex.SqlServerStandIn
{
    public static class TSqlTranslator
    {
        private enum Art { Wort, Zahl, Text, Variable, Symbol, Gruppe, Roh }

        private sealed class Knoten
        {
            public Art Art;
            public string Text;
            public List<Knoten> Kinder;
            public bool Temp;

            public string Gross => Text?.ToUpperInvariant();
            public bool Ist(string wort) => Art == Art.Wort && string.Equals(Text, wort, StringComparison.OrdinalIgnoreCase);
            public bool IstSymbol(string s) => Art == Art.Symbol && Text == s;
            public static Knoten Wort(string text) => new Knoten { Art = Art.Wort, Text = text };
            public static Knoten Symbol(string text) => new Knoten { Art = Art.Symbol, Text = text };
            public static Knoten Gruppe(List<Knoten> kinder) => new Knoten { Art = Art.Gruppe, Kinder = kinder };
        }

        private static readonly HashSet<string> _Schluesselwoerter = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "AS", "ON", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER", "CROSS",
            "FULL", "APPLY", "GROUP", "ORDER", "BY", "HAVING", "UNION", "EXCEPT", "INTERSECT", "ALL", "DISTINCT", "TOP",
            "INTO", "VALUES", "SET", "UPDATE", "INSERT", "DELETE", "CASE", "WHEN", "THEN", "ELSE", "END", "IS", "IN", "LIKE",
            "BETWEEN", "EXISTS", "ASC", "DESC", "WITH", "LIMIT", "DECLARE", "ESCAPE", "COLLATE", "OVER", "OPTION", "FOR"
        };

        private static readonly HashSet<string> _EndeDerSelectListe = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "FROM", "INTO", "WHERE", "GROUP", "HAVING", "ORDER", "UNION", "EXCEPT", "INTERSECT", "OPTION", "FOR"
        };

        private static readonly HashSet<string> _Tabellenhinweise = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NOLOCK", "READUNCOMMITTED", "READCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "NOWAIT", "READPAST",
            "PAGLOCK", "TABLOCK", "TABLOCKX", "XLOCK", "SERIALIZABLE", "REPEATABLEREAD"
        };

        private static readonly HashSet<string> _TextFunktionen = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "RTRIM", "LTRIM", "TRIM", "LEFT", "RIGHT", "SUBSTRING", "SUBSTR", "REPLACE", "UPPER", "LOWER", "CONCAT",
            "CONCAT_WS", "REPEAT", "REPLICATE", "SPACE", "CHAR", "NCHAR", "STR", "FORMAT", "LPAD", "RPAD", "DATE_FORMAT"
        };

        private static readonly ConcurrentDictionary<string, string> _Cache = new ConcurrentDictionary<string, string>();

        /// <summary>Translates one T-SQL batch into MariaDB SQL (statements separated by ';').</summary>
        public static string Translate(string tsql)
        {
            if (string.IsNullOrWhiteSpace(tsql))
            {
                return tsql;
            }
            if (_Cache.TryGetValue(tsql, out var fertig))
            {
                return fertig;
            }
            var anweisungen = _Splitte(_Zerlege(tsql)).SelectMany(_UebersetzeAnweisung).Select(_Schreibe);
            var ergebnis = string.Join(";\n", anweisungen);
            if (_Cache.Count > 2000)
            {
                _Cache.Clear();
            }
            _Cache[tsql] = ergebnis;
            return ergebnis;
        }

        #region Zerlegen und Schreiben

        private static List<Knoten> _Zerlege(string sql)
        {
            var stapel = new Stack<List<Knoten>>();
            var aktuell = new List<Knoten>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                char n = i + 1 < sql.Length ? sql[i + 1] : '\0';
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '-' && n == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                }
                else if (c == '/' && n == '*')
                {
                    int ende = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = ende < 0 ? sql.Length : ende + 2;
                }
                else if (c == '(')
                {
                    stapel.Push(aktuell);
                    aktuell = new List<Knoten>();
                    i++;
                }
                else if (c == ')')
                {
                    var gruppe = Knoten.Gruppe(aktuell);
                    aktuell = stapel.Count > 0 ? stapel.Pop() : new List<Knoten>();
                    aktuell.Add(gruppe);
                    i++;
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && n == '\''))
                {
                    i += c == '\'' ? 1 : 2;
                    var wert = new StringBuilder();
                    while (i < sql.Length)
                    {
                        if (sql[i] == '\'')
                        {
                            if (i + 1 < sql.Length && sql[i + 1] == '\'') { wert.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        wert.Append(sql[i++]);
                    }
                    // T-SQL knows no backslash escapes, MariaDB does
                    aktuell.Add(new Knoten { Art = Art.Text, Text = "'" + wert.ToString().Replace("\\", "\\\\").Replace("'", "''") + "'" });
                }
                else if (c == '@')
                {
                    int start = i;
                    i++;
                    if (i < sql.Length && sql[i] == '@') i++;
                    while (i < sql.Length && _IstWortzeichen(sql[i])) i++;
                    aktuell.Add(new Knoten { Art = Art.Variable, Text = sql.Substring(start, i - start) });
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(n)))
                {
                    int start = i;
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < sql.Length && (sql[i] == 'e' || sql[i] == 'E'))
                    {
                        i++;
                        if (i < sql.Length && (sql[i] == '+' || sql[i] == '-')) i++;
                        while (i < sql.Length && char.IsDigit(sql[i])) i++;
                    }
                    aktuell.Add(new Knoten { Art = Art.Zahl, Text = sql.Substring(start, i - start) });
                }
                else if (_IstWortzeichen(c) || c == '[' || c == '"' || c == '#')
                {
                    aktuell.Add(_LeseName(sql, ref i));
                }
                else
                {
                    string zwei = sql.Substring(i, Math.Min(2, sql.Length - i));
                    string symbol = zwei == "<>" || zwei == "<=" || zwei == ">=" || zwei == "!=" || zwei == "!<" || zwei == "!>"
                        ? zwei : c.ToString();
                    aktuell.Add(Knoten.Symbol(symbol == "!<" ? ">=" : symbol == "!>" ? "<=" : symbol));
                    i += symbol.Length;
                }
            }
            while (stapel.Count > 0)
            {
                var gruppe = Knoten.Gruppe(aktuell);
                aktuell = stapel.Pop();
                aktuell.Add(gruppe);
            }
            return aktuell;
        }

        private static bool _IstWortzeichen(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';

        /// <summary>A name with its dots (dbo.fili.fili_key_fili, tmp.*), [x] and "x" as `x`, #temp as tmp_temp.</summary>
        private static Knoten _LeseName(string sql, ref int i)
        {
            var teile = new List<string>();
            bool temp = false;
            while (true)
            {
                if (i < sql.Length && (sql[i] == '[' || sql[i] == '"'))
                {
                    char ende = sql[i] == '[' ? ']' : '"';
                    int schluss = sql.IndexOf(ende, i + 1);
                    if (schluss < 0) schluss = sql.Length;
                    teile.Add("`" + sql.Substring(i + 1, schluss - i - 1) + "`");
                    i = Math.Min(schluss + 1, sql.Length);
                }
                else if (i < sql.Length && sql[i] == '*')
                {
                    teile.Add("*");
                    i++;
                }
                else
                {
                    int start = i;
                    while (i < sql.Length && _IstWortzeichen(sql[i])) i++;
                    string teil = sql.Substring(start, i - start);
                    if (teil.StartsWith("#", StringComparison.Ordinal))
                    {
                        teil = "tmp_" + teil.TrimStart('#');
                        temp = true;
                    }
                    teile.Add(teil);
                }
                if (i < sql.Length && sql[i] == '.' && teile[teile.Count - 1] != "*")
                {
                    i++;
                    continue;
                }
                break;
            }
            // tempdb..#x and the like: drop empty parts
            return new Knoten { Art = Art.Wort, Text = string.Join(".", teile.Where(t => t.Length > 0)), Temp = temp };
        }

        private static string _Schreibe(List<Knoten> liste)
        {
            var sb = new StringBuilder();
            _Schreibe(liste, sb);
            return sb.ToString();
        }

        private static void _Schreibe(List<Knoten> liste, StringBuilder sb)
        {
            for (int k = 0; k < liste.Count; k++)
            {
                var n = liste[k];
                bool ohneAbstand = sb.Length == 0 || sb[sb.Length - 1] == '(' || n.IstSymbol(",")
                                   || (n.Art == Art.Gruppe && k > 0 && liste[k - 1].Art == Art.Wort);
                if (!ohneAbstand)
                {
                    sb.Append(' ');
                }
                if (n.Art == Art.Gruppe)
                {
                    sb.Append('(');
                    _Schreibe(n.Kinder, sb);
                    sb.Append(')');
                }
                else
                {
                    sb.Append(n.Text);
                }
            }
        }

        #endregion

        #region Anweisungen

        /// <summary>Splits at ';' and where a T-SQL statement begins without one.</summary>
        private static List<List<Knoten>> _Splitte(List<Knoten> liste)
        {
            var ergebnis = new List<List<Knoten>>();
            var aktuell = new List<Knoten>();
            for (int k = 0; k < liste.Count; k++)
            {
                var n = liste[k];
                bool neu = n.IstSymbol(";") || (aktuell.Count > 0 && _IstAnweisungsbeginn(aktuell, n, k + 1 < liste.Count ? liste[k + 1] : null));
                if (neu && aktuell.Count > 0)
                {
                    ergebnis.Add(aktuell);
                    aktuell = new List<Knoten>();
                }
                if (!n.IstSymbol(";"))
                {
                    aktuell.Add(n);
                }
            }
            if (aktuell.Count > 0)
            {
                ergebnis.Add(aktuell);
            }
            return ergebnis;
        }

        private static bool _IstAnweisungsbeginn(List<Knoten> aktuell, Knoten n, Knoten naechster)
        {
            if (n.Art != Art.Wort)
            {
                return false;
            }
            string erstes = aktuell[0].Gross;
            var vorher = aktuell[aktuell.Count - 1];
            switch (n.Gross)
            {
                case "SELECT":
                    if (vorher.Ist("UNION") || vorher.Ist("ALL") || vorher.Ist("EXCEPT") || vorher.Ist("INTERSECT"))
                        return false;
                    return !((erstes == "INSERT" || erstes == "WITH") && !aktuell.Any(x => x.Ist("SELECT") || x.Ist("VALUES")));
                case "SET":
                    return !(erstes == "UPDATE" && !aktuell.Any(x => x.Ist("SET")));
                case "DELETE":
                case "UPDATE":
                    return !vorher.Ist("ON");
                case "DROP":
                    return erstes != "ALTER";
                case "WITH":
                    return naechster == null || naechster.Art != Art.Gruppe;
                case "INSERT":
                case "DECLARE":
                case "CREATE":
                case "ALTER":
                case "TRUNCATE":
                case "EXEC":
                case "EXECUTE":
                case "PRINT":
                    return true;
                default:
                    return false;
            }
        }

        private static IEnumerable<List<Knoten>> _UebersetzeAnweisung(List<Knoten> a)
        {
            _Ebene(a);
            switch (a[0].Gross)
            {
                case "SELECT":
                    return _SelectInto(a);
                case "UPDATE":
                    return new[] { _UpdateFrom(a) };
                case "DELETE":
                    if (a.Count > 1 && !a.Any(x => x.Ist("FROM")))
                        a.Insert(1, Knoten.Wort("FROM"));
                    return new[] { a };
                case "DECLARE":
                    return new[] { _Declare(a) };
                case "DROP":
                case "CREATE":
                    if (a.Count > 2 && a[1].Ist("TABLE") && a.Skip(2).Any(x => x.Temp))
                        a.Insert(1, Knoten.Wort("TEMPORARY"));
                    return new[] { a };
                case "SET":
                    // SET NOCOUNT ON and other session options of SQL Server
                    bool option = a.Count > 2 && a[1].Art == Art.Wort && (a[a.Count - 1].Ist("ON") || a[a.Count - 1].Ist("OFF"));
                    // Dropping these options also drops their effect: ExecuteNonQuery returns the
                    // real row count where SqlClient gives -1 under NOCOUNT ON, and SET XACT_ABORT
                    // ON no longer rolls back the transaction after a run-time error.
                    return option ? new List<Knoten>[0] : new[] { a };
                default:
                    return new[] { a };
            }
        }

        /// <summary>SELECT ... INTO #t FROM ... becomes CREATE TEMPORARY TABLE tmp_t AS SELECT ... FROM ...</summary>
        private static IEnumerable<List<Knoten>> _SelectInto(List<Knoten> a)
        {
            int into = a.FindIndex(x => x.Ist("INTO"));
            if (into < 0 || into + 1 >= a.Count || a[into + 1].Art != Art.Wort)
            {
                return new[] { a };
            }
            var tabelle = a[into + 1];
            a.RemoveRange(into, 2);
            var ergebnis = new List<List<Knoten>>();
            var art = tabelle.Temp ? "TEMPORARY TABLE" : "TABLE";
            // A temp table of the same name is dropped first, so SELECT ... INTO #t over an
            // existing #t replaces it here, whereas SQL Server fails because the object already
            // exists.
            if (tabelle.Temp)
            {
                ergebnis.Add(new List<Knoten> { Knoten.Wort("DROP TEMPORARY TABLE IF EXISTS"), tabelle });
            }
            a.InsertRange(0, new[] { Knoten.Wort("CREATE " + art), tabelle, Knoten.Wort("AS") });
            ergebnis.Add(a);
            return ergebnis;
        }

        /// <summary>UPDATE t SET c = x FROM a t JOIN b ... WHERE ... becomes UPDATE a t JOIN b ... SET t.c = x WHERE ...</summary>
        private static List<Knoten> _UpdateFrom(List<Knoten> a)
        {
            int set = a.FindIndex(x => x.Ist("SET"));
            int from = set < 0 ? -1 : a.FindIndex(set, x => x.Ist("FROM"));
            if (from < 0)
            {
                return a;
            }
            int where = a.FindIndex(from, x => x.Ist("WHERE"));
            int ende = where < 0 ? a.Count : where;
            var ziel = a.GetRange(1, set - 1);
            var quellen = a.GetRange(from + 1, ende - from - 1);
            var zuweisungen = _SplitteKomma(a.GetRange(set + 1, from - set - 1));

            string qualifizierer = null;
            if (ziel.Count == 1)
            {
                qualifizierer = _FindeTabelle(quellen, ziel[0].Text);
            }
            var ergebnis = new List<Knoten> { a[0] };
            if (qualifizierer == null)
            {
                ergebnis.AddRange(ziel);
                ergebnis.Add(Knoten.Symbol(","));
                qualifizierer = ziel.Count == 1 ? ziel[0].Text : null;
            }
            ergebnis.AddRange(quellen);
            ergebnis.Add(Knoten.Wort("SET"));
            for (int k = 0; k < zuweisungen.Count; k++)
            {
                var z = zuweisungen[k];
                if (qualifizierer != null && z.Count > 1 && z[0].Art == Art.Wort && !z[0].Text.Contains(".") && z[1].IstSymbol("="))
                {
                    z[0] = Knoten.Wort(qualifizierer + "." + z[0].Text);
                }
                if (k > 0) ergebnis.Add(Knoten.Symbol(","));
                ergebnis.AddRange(z);
            }
            ergebnis.AddRange(a.Skip(ende));
            return ergebnis;
        }

        /// <summary>Alias (or name) under which the table named ziel appears in a FROM clause, null if it does not.</summary>
        private static string _FindeTabelle(List<Knoten> quellen, string ziel)
        {
            for (int k = 0; k < quellen.Count; k++)
            {
                bool beginn = k == 0 || quellen[k - 1].Ist("JOIN") || quellen[k - 1].IstSymbol(",");
                if (!beginn)
                {
                    continue;
                }
                var tabelle = quellen[k];
                int j = k + 1;
                if (j < quellen.Count && quellen[j].Ist("AS")) j++;
                string alias = j < quellen.Count && quellen[j].Art == Art.Wort && !_Schluesselwoerter.Contains(quellen[j].Text)
                    ? quellen[j].Text : null;
                if (alias != null && string.Equals(alias, ziel, StringComparison.OrdinalIgnoreCase))
                {
                    return alias;
                }
                if (tabelle.Art == Art.Wort && string.Equals(_OhneSchema(tabelle.Text), _OhneSchema(ziel), StringComparison.OrdinalIgnoreCase))
                {
                    return alias ?? tabelle.Text;
                }
            }
            return null;
        }

        private static string _OhneSchema(string name) =>
            name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? name.Substring(4) : name;

        /// <summary>DECLARE @a INT, @b VARCHAR(10) = 'x' becomes SET @a = NULL, @b = 'x'.</summary>
        private static List<Knoten> _Declare(List<Knoten> a)
        {
            // User variables set this way carry no type and live for the whole connection, so a
            // value left by one command is still there in the next; a T-SQL variable keeps its
            // declared type and ends with its batch.
            var ergebnis = new List<Knoten> { Knoten.Wort("SET") };
            foreach (var teil in _SplitteKomma(a.Skip(1).ToList()))
            {
                if (teil.Count == 0 || teil[0].Art != Art.Variable)
                {
                    return a;
                }
                int gleich = teil.FindIndex(x => x.IstSymbol("="));
                if (ergebnis.Count > 1) ergebnis.Add(Knoten.Symbol(","));
                ergebnis.Add(teil[0]);
                ergebnis.Add(Knoten.Symbol("="));
                ergebnis.AddRange(gleich < 0 ? new List<Knoten> { Knoten.Wort("NULL") } : teil.Skip(gleich + 1));
            }
            return ergebnis;
        }

        #endregion

        #region Ausdrücke (auf jeder Klammerebene)

        private static void _Ebene(List<Knoten> liste)
        {
            foreach (var gruppe in liste.Where(x => x.Art == Art.Gruppe))
            {
                _Ebene(gruppe.Kinder);
            }
            _EntferneTabellenhinweise(liste);
            _Funktionen(liste);
            _Verkettung(liste);
            if (liste.Count > 0 && liste[0].Ist("SELECT"))
            {
                _SelectListen(liste);
            }
        }

        /// <summary>Table hints: WITH (NOLOCK, ...) and the older (NOLOCK).</summary>
        private static void _EntferneTabellenhinweise(List<Knoten> liste)
        {
            for (int k = liste.Count - 1; k >= 0; k--)
            {
                if (liste[k].Art == Art.Gruppe && liste[k].Kinder.Count > 0
                    && liste[k].Kinder.All(x => x.IstSymbol(",") || (x.Art == Art.Wort && _Tabellenhinweise.Contains(x.Text))))
                {
                    // The hints are only removed, so reads run at the connection's isolation level
                    // instead of the dirty reads NOLOCK asks SQL Server for.
                    bool mitWith = k > 0 && liste[k - 1].Ist("WITH");
                    liste.RemoveRange(mitWith ? k - 1 : k, mitWith ? 2 : 1);
                    if (mitWith) k--;
                }
            }
        }

        private static void _Funktionen(List<Knoten> liste)
        {
            for (int k = 0; k < liste.Count; k++)
            {
                var n = liste[k];
                if (n.Art == Art.Variable && n.Gross == "@@IDENTITY")
                {
                    liste[k] = Knoten.Wort("LAST_INSERT_ID");
                    liste.Insert(k + 1, Knoten.Gruppe(new List<Knoten>()));
                    continue;
                }
                if (n.Art != Art.Wort || k + 1 >= liste.Count || liste[k + 1].Art != Art.Gruppe)
                {
                    continue;
                }
                var gruppe = liste[k + 1];
                var argumente = _SplitteKomma(gruppe.Kinder);
                switch (n.Gross)
                {
                    // IFNULL's result takes the wider type of both arguments, so ISNULL(col,
                    // 'longer default') keeps the whole default here, whereas SQL Server cuts it
                    // to the first argument's length.
                    case "ISNULL": n.Text = "IFNULL"; break;
                    // NOW() and UTC_TIMESTAMP() without a precision argument give whole seconds,
                    // whereas GETDATE and GETUTCDATE carry milliseconds to about 3 ms.
                    case "GETDATE": n.Text = "NOW"; break;
                    case "GETUTCDATE": n.Text = "UTC_TIMESTAMP"; break;
                    // LAST_INSERT_ID() gives the first id of a multi-row INSERT, as a 64-bit
                    // integer that the reader hands out as int, whereas SCOPE_IDENTITY gives the
                    // last id as a decimal; @@IDENTITY is mapped the same way above.
                    case "SCOPE_IDENTITY": n.Text = "LAST_INSERT_ID"; break;
                    case "LEN":
                        // T-SQL's LEN does not count trailing blanks
                        n.Text = "CHAR_LENGTH";
                        gruppe.Kinder = new List<Knoten> { Knoten.Wort("RTRIM"), Knoten.Gruppe(gruppe.Kinder) };
                        break;
                    case "REPLICATE":
                        // a VARCHAR result as wide as SQL Server's, so that SELECT ... INTO makes a column that can be filled later
                        n.Text = "CAST";
                        gruppe.Kinder = new List<Knoten>
                        {
                            Knoten.Wort("REPEAT"), Knoten.Gruppe(gruppe.Kinder), Knoten.Wort("AS"), Knoten.Wort("CHAR"),
                            Knoten.Gruppe(new List<Knoten> { new Knoten { Art = Art.Zahl, Text = "8000" } })
                        };
                        break;
                    // A third, style argument is dropped, so CONVERT(VARCHAR(10), datum, 104)
                    // gives MariaDB's default date text instead of the chosen style.
                    case "CONVERT":
                        if (argumente.Count >= 2)
                        {
                            n.Text = "CAST";
                            gruppe.Kinder = argumente[1].Concat(new[] { Knoten.Wort("AS") }).Concat(_Typ(argumente[0])).ToList();
                        }
                        break;
                    case "CAST":
                        int als = gruppe.Kinder.FindLastIndex(x => x.Ist("AS"));
                        if (als > 0 && als + 1 < gruppe.Kinder.Count)
                        {
                            gruppe.Kinder = gruppe.Kinder.Take(als + 1).Concat(_Typ(gruppe.Kinder.Skip(als + 1).ToList())).ToList();
                        }
                        break;
                    default:
                        if (argumente.Count == 2 && (n.Gross == "FRD_STRINGSPLIT" || n.Gross.EndsWith(".FRD_STRINGSPLIT", StringComparison.Ordinal)))
                        {
                            _StringSplit(liste, k, argumente);
                        }
                        break;
                }
            }
        }

        /// <summary>dbo.FRD_StringSplit(text, trenner) (a table of column Data) as JSON_TABLE; NULL gives no rows.</summary>
        private static void _StringSplit(List<Knoten> liste, int k, List<List<Knoten>> argumente)
        {
            string text = _Schreibe(argumente[0]);
            string trenner = _Schreibe(argumente[1]);
            liste[k] = Knoten.Wort("JSON_TABLE");
            liste[k + 1] = Knoten.Gruppe(new List<Knoten>
            {
                new Knoten
                {
                    Art = Art.Roh,
                    Text = string.Format(
                        @"IF({0} IS NULL, '[]', CONCAT('[""', REPLACE(REPLACE(REPLACE({0}, '\\', '\\\\'), '""', '\\""'), {1}, '"",""'), '""]')), '$[*]' COLUMNS(Data VARCHAR(4000) PATH '$')",
                        text, trenner)
                }
            });
            bool hatAlias = k + 2 < liste.Count && (liste[k + 2].Ist("AS") || (liste[k + 2].Art == Art.Wort && !_Schluesselwoerter.Contains(liste[k + 2].Text)));
            if (!hatAlias)
            {
                liste.InsertRange(k + 2, new[] { Knoten.Wort("AS"), Knoten.Wort("FRD_StringSplit") });
            }
        }

        /// <summary>A T-SQL data type as a type of MariaDB's CAST.</summary>
        private static List<Knoten> _Typ(List<Knoten> typ)
        {
            if (typ.Count == 0 || typ[0].Art != Art.Wort)
            {
                return typ;
            }
            var laenge = typ.Count > 1 && typ[1].Art == Art.Gruppe ? typ[1] : null;
            switch (typ[0].Gross)
            {
                // SIGNED is 64-bit, rounds decimals and reads non-numeric text as 0 with a
                // warning, so CAST(2.7 AS INT) gives 3 here but 2 on SQL Server, and CAST('x' AS
                // INT) gives 0 instead of an error.
                case "INT":
                case "INTEGER":
                case "BIGINT":
                case "SMALLINT":
                    return new List<Knoten> { Knoten.Wort("SIGNED") };
                // UNSIGNED keeps the number as it is, so CAST(5 AS BIT) gives 5 here and 1 on SQL
                // Server, and CAST(300 AS TINYINT) gives 300 instead of an overflow error.
                case "TINYINT":
                case "BIT":
                    return new List<Knoten> { Knoten.Wort("UNSIGNED") };
                // Without a length, CHAR has no limit here, whereas SQL Server's CAST and CONVERT
                // to VARCHAR default to 30 characters; with a length, CHAR(n) cuts the text to n
                // but, unlike SQL Server's CHAR(n), does not pad it with blanks.
                case "VARCHAR":
                case "NVARCHAR":
                case "CHAR":
                case "NCHAR":
                case "TEXT":
                case "NTEXT":
                case "SYSNAME":
                    return laenge != null && laenge.Kinder.Count == 1 && laenge.Kinder[0].Art == Art.Zahl
                        ? new List<Knoten> { Knoten.Wort("CHAR"), laenge }
                        : new List<Knoten> { Knoten.Wort("CHAR") };
                case "DECIMAL":
                case "NUMERIC":
                    return new List<Knoten> { Knoten.Wort("DECIMAL"), laenge ?? Knoten.Gruppe(new List<Knoten> { new Knoten { Art = Art.Zahl, Text = "18" } }) };
                case "MONEY":
                case "SMALLMONEY":
                    return new List<Knoten> { Knoten.Wort("DECIMAL(19,4)") };
                // REAL also becomes DOUBLE, so it keeps double precision instead of SQL Server's
                // 4-byte float.
                case "FLOAT":
                case "REAL":
                    return new List<Knoten> { Knoten.Wort("DOUBLE") };
                // CAST to DATETIME without a precision drops fractional seconds, so DATETIME2 and
                // DATETIME lose theirs, and SMALLDATETIME keeps the seconds that SQL Server rounds
                // to the minute.
                case "DATETIME":
                case "DATETIME2":
                case "SMALLDATETIME":
                    return new List<Knoten> { Knoten.Wort("DATETIME") };
                default:
                    return typ;
            }
        }

        /// <summary>a + 'x' + b, where an operand is text, becomes CONCAT(a, 'x', b).</summary>
        private static void _Verkettung(List<Knoten> liste)
        {
            int k = 0;
            while (k < liste.Count)
            {
                int ende = _EinheitEnde(liste, k);
                if (ende < 0)
                {
                    k++;
                    continue;
                }
                var operanden = new List<List<Knoten>>();
                var operand = liste.GetRange(k, ende - k);
                bool plus = false, minus = false;
                int j = ende;
                while (j + 1 < liste.Count && liste[j].Art == Art.Symbol && "+-*/%".Contains(liste[j].Text))
                {
                    int naechstes = _EinheitEnde(liste, j + 1);
                    if (naechstes < 0) break;
                    if (liste[j].Text == "+")
                    {
                        operanden.Add(operand);
                        operand = new List<Knoten>();
                        plus = true;
                    }
                    else
                    {
                        minus |= liste[j].Text == "-";
                        operand.Add(liste[j]);
                    }
                    operand.AddRange(liste.GetRange(j + 1, naechstes - j - 1));
                    j = naechstes;
                }
                operanden.Add(operand);
                // Only operands that _IstText recognises turn + into CONCAT; two VARCHAR columns
                // such as a.name + b.name stay +, and MariaDB adds them as numbers, counting text
                // without a leading number as 0.
                if (plus && !minus && operanden.Any(_IstText))
                {
                    var kinder = new List<Knoten>();
                    foreach (var o in operanden)
                    {
                        if (kinder.Count > 0) kinder.Add(Knoten.Symbol(","));
                        kinder.AddRange(o);
                    }
                    liste.RemoveRange(k, j - k);
                    liste.InsertRange(k, new[] { Knoten.Wort("CONCAT"), Knoten.Gruppe(kinder) });
                    k += 2;
                }
                else
                {
                    k = j;
                }
            }
        }

        /// <summary>End (exclusive) of the operand beginning at k: literal, variable, name, call, (...), CASE ... END; -1 if none.</summary>
        private static int _EinheitEnde(List<Knoten> liste, int k)
        {
            var n = liste[k];
            switch (n.Art)
            {
                case Art.Zahl:
                case Art.Text:
                case Art.Variable:
                case Art.Roh:
                case Art.Gruppe:
                    return k + 1;
                case Art.Wort:
                    bool schluesselwort = _Schluesselwoerter.Contains(n.Text) && !n.Ist("LEFT") && !n.Ist("RIGHT");
                    if (!schluesselwort && k + 1 < liste.Count && liste[k + 1].Art == Art.Gruppe)
                        return k + 2;
                    if (n.Ist("CASE"))
                    {
                        int tiefe = 0;
                        for (int j = k; j < liste.Count; j++)
                        {
                            if (liste[j].Ist("CASE")) tiefe++;
                            else if (liste[j].Ist("END") && --tiefe == 0) return j + 1;
                        }
                        return -1;
                    }
                    return _Schluesselwoerter.Contains(n.Text) ? -1 : k + 1;
                default:
                    return -1;
            }
        }

        private static bool _IstText(List<Knoten> operand)
        {
            if (operand.Count == 1)
            {
                var n = operand[0];
                return n.Art == Art.Text
                       || (n.Art == Art.Gruppe && n.Kinder.Count > 0 && _EinheitEnde(n.Kinder, 0) == n.Kinder.Count && _IstText(n.Kinder));
            }
            if (operand.Count == 2 && operand[0].Art == Art.Wort && operand[1].Art == Art.Gruppe)
            {
                var kinder = operand[1].Kinder;
                switch (operand[0].Gross)
                {
                    case "CAST":
                        int als = kinder.FindLastIndex(x => x.Ist("AS"));
                        return als >= 0 && als + 1 < kinder.Count && kinder[als + 1].Art == Art.Wort
                               && (kinder[als + 1].Gross.Contains("CHAR") || kinder[als + 1].Gross.Contains("TEXT"));
                    case "IFNULL":
                    case "ISNULL":
                    case "COALESCE":
                    case "NULLIF":
                        return _SplitteKomma(kinder).Any(_IstText);
                    default:
                        return _TextFunktionen.Contains(operand[0].Text);
                }
            }
            if (operand.Count > 2 && operand[0].Ist("CASE") && _EinheitEnde(operand, 0) == operand.Count)
            {
                for (int j = 1; j < operand.Count - 1; j++)
                {
                    if (operand[j].Ist("THEN") || operand[j].Ist("ELSE"))
                    {
                        int ende = _EinheitEnde(operand, j + 1);
                        if (ende > 0 && _IstText(operand.GetRange(j + 1, ende - j - 1))) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>In each SELECT of a list (UNION parts too): alias = expr, @v = expr (→ INTO @v), TOP n (→ LIMIT n).</summary>
        private static void _SelectListen(List<Knoten> liste)
        {
            int s = 0;
            while (s >= 0 && s < liste.Count)
            {
                int p = s + 1;
                if (p < liste.Count && (liste[p].Ist("DISTINCT") || liste[p].Ist("ALL"))) p++;
                Knoten limit = null;
                if (p + 1 < liste.Count && liste[p].Ist("TOP"))
                {
                    limit = liste[p + 1];
                    liste.RemoveRange(p, 2);
                }
                int e = p;
                while (e < liste.Count && !(liste[e].Art == Art.Wort && _EndeDerSelectListe.Contains(liste[e].Text))) e++;

                var variablen = new List<Knoten>();
                var neu = new List<Knoten>();
                foreach (var eintrag in _SplitteKomma(liste.GetRange(p, e - p)))
                {
                    if (neu.Count > 0) neu.Add(Knoten.Symbol(","));
                    // SELECT ... INTO @v fails when the query returns more than one row, whereas
                    // SQL Server assigns without error and keeps the value from the last row it
                    // read.
                    if (eintrag.Count > 2 && eintrag[1].IstSymbol("=") && eintrag[0].Art == Art.Variable)
                    {
                        variablen.Add(eintrag[0]);
                        neu.AddRange(eintrag.Skip(2));
                    }
                    else if (eintrag.Count > 2 && eintrag[1].IstSymbol("=") && eintrag[0].Art == Art.Wort && !eintrag[0].Text.Contains("."))
                    {
                        neu.AddRange(eintrag.Skip(2));
                        neu.Add(Knoten.Wort("AS"));
                        neu.Add(eintrag[0]);
                    }
                    else
                    {
                        neu.AddRange(eintrag);
                    }
                }
                if (variablen.Count > 0)
                {
                    neu.Add(Knoten.Wort("INTO"));
                    for (int v = 0; v < variablen.Count; v++)
                    {
                        if (v > 0) neu.Add(Knoten.Symbol(","));
                        neu.Add(variablen[v]);
                    }
                }
                liste.RemoveRange(p, e - p);
                liste.InsertRange(p, neu);
                e = p + neu.Count;

                int naechsterTeil = liste.FindIndex(e, x => x.Ist("UNION") || x.Ist("EXCEPT") || x.Ist("INTERSECT"));
                if (limit != null)
                {
                    var grenze = new[] { Knoten.Wort("LIMIT"), limit.Art == Art.Gruppe ? limit.Kinder.FirstOrDefault() ?? limit : limit };
                    liste.InsertRange(naechsterTeil < 0 ? liste.Count : naechsterTeil, grenze);
                    if (naechsterTeil >= 0) naechsterTeil += 2;
                }
                s = naechsterTeil < 0 ? -1 : liste.FindIndex(naechsterTeil, x => x.Ist("SELECT"));
            }
        }

        private static List<List<Knoten>> _SplitteKomma(List<Knoten> liste)
        {
            var ergebnis = new List<List<Knoten>> { new List<Knoten>() };
            foreach (var n in liste)
            {
                if (n.IstSymbol(","))
                    ergebnis.Add(new List<Knoten>());
                else
                    ergebnis[ergebnis.Count - 1].Add(n);
            }
            return ergebnis.Count == 1 && ergebnis[0].Count == 0 ? new List<List<Knoten>>() : ergebnis;
        }

        #endregion
    }
}
