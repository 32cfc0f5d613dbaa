// STAND-IN, not the real thing: the data behind the stand-in for the desktop's native PIXL real-time client.
// It is read from the plain CSV files in stubs/data/pixl/ (each file's "#" lines describe its columns):
// quotes.csv (the fields of each item), chains.csv (the constituents of each chain), qos.csv (the delay of each item).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

/// <summary>One field of a record: its name, type and value (null: not available).</summary>
internal sealed class PixlField
{
    public string Name;
    public PIXL_FieldDesc.FieldType Type;
    public object Value;

    /// <summary>A field from its text: a number is real, an ISO date/time a date/time, anything else a string; empty is not available.</summary>
    public static PixlField Parse(string name, string text)
    {
        var field = new PixlField();
        field.Name = name;
        double real;
        DateTime dateTime;
        if (text.Length == 0)
        {
            field.Type = PIXL_FieldDesc.FieldType.Real;
        }
        else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
        {
            field.Type = PIXL_FieldDesc.FieldType.Real;
            field.Value = real;
        }
        else if (char.IsDigit(text[0]) && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out dateTime))
        {
            field.Type = PIXL_FieldDesc.FieldType.DateTime;
            field.Value = dateTime;
        }
        else
        {
            field.Type = PIXL_FieldDesc.FieldType.String;
            field.Value = text;
        }
        return field;
    }
}

/// <summary>The items, chains and QoS of stubs/data/pixl.</summary>
internal sealed class PixlData
{
    private readonly Dictionary<string, List<PixlField>> _records = new Dictionary<string, List<PixlField>>(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, SortedDictionary<int, string>> _chains = new Dictionary<string, SortedDictionary<int, string>>(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, int> _delays = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

    public PixlData(string folder)
    {
        foreach (var row in Read(Path.Combine(folder, "quotes.csv")))
        {
            List<PixlField> record;
            if (!_records.TryGetValue(row["symbol"], out record))
            {
                record = new List<PixlField>();
                _records[row["symbol"]] = record;
            }
            record.Add(PixlField.Parse(row["field"], row["value"]));
        }
        foreach (var row in Read(Path.Combine(folder, "chains.csv")))
        {
            SortedDictionary<int, string> chain;
            if (!_chains.TryGetValue(row["chain"], out chain))
            {
                chain = new SortedDictionary<int, string>();
                _chains[row["chain"]] = chain;
            }
            chain[int.Parse(row["position"], CultureInfo.InvariantCulture)] = row["symbol"];
        }
        foreach (var row in Read(Path.Combine(folder, "qos.csv")))
        {
            _delays[row["symbol"]] = int.Parse(row["delay"], CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The "pixl" folder of the data folder of the stand-ins compiled into the library.</summary>
    public static string FindFolder()
    {
        string root = ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6.TSIData.FindRoot();
        return root == null ? null : Path.Combine(root, "pixl");
    }

    /// <summary>The fields of an item, copied; null for an unknown item.</summary>
    public List<PixlField> GetRecord(string symbol)
    {
        List<PixlField> record;
        return _records.TryGetValue(symbol, out record) ? record.ToList() : null;
    }

    /// <summary>Sets a field of an item (from its text); false when the value is the one stored.</summary>
    public bool SetField(string symbol, string field, string text, out PixlField changed)
    {
        changed = PixlField.Parse(field, text);
        List<PixlField> record;
        if (!_records.TryGetValue(symbol, out record))
        {
            record = new List<PixlField>();
            _records[symbol] = record;
        }
        int index = record.FindIndex(stored => string.Equals(stored.Name, field, StringComparison.OrdinalIgnoreCase));
        if (index >= 0 && Equals(record[index].Value, changed.Value))
        {
            return false;
        }
        if (index >= 0)
        {
            record[index] = changed;
        }
        else
        {
            record.Add(changed);
        }
        return true;
    }

    /// <summary>Removes an item; false when there is no such item.</summary>
    public bool RemoveRecord(string symbol)
    {
        return _records.Remove(symbol);
    }

    /// <summary>The constituents of a chain by position, copied; null for an unknown chain.</summary>
    public SortedDictionary<int, string> GetChain(string chain)
    {
        SortedDictionary<int, string> constituents;
        return _chains.TryGetValue(chain, out constituents) ? new SortedDictionary<int, string>(constituents) : null;
    }

    /// <summary>Sets (symbol) or removes (null) the constituent at a position of a chain.</summary>
    public void SetChainItem(string chain, int position, string symbol)
    {
        SortedDictionary<int, string> constituents;
        if (!_chains.TryGetValue(chain, out constituents))
        {
            constituents = new SortedDictionary<int, string>();
            _chains[chain] = constituents;
        }
        if (symbol == null)
        {
            constituents.Remove(position);
        }
        else
        {
            constituents[position] = symbol;
        }
    }

    /// <summary>The delay of an item's data in seconds (0: real time); null for an item without QoS.</summary>
    public int? GetDelay(string symbol)
    {
        int delay;
        return _delays.TryGetValue(symbol, out delay) ? delay : (int?)null;
    }

    private static List<Dictionary<string, string>> Read(string path)
    {
        var lines = File.ReadAllLines(path).Where(line => line.Trim().Length > 0 && !line.StartsWith("#")).ToList();
        string[] head = lines[0].Split(',').Select(name => name.Trim()).ToArray();
        var rows = new List<Dictionary<string, string>>();
        foreach (var line in lines.Skip(1))
        {
            // the last column takes the rest of the line, so a string value may hold commas
            string[] cells = line.Split(new[] { ',' }, head.Length);
            var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < head.Length; i++)
            {
                row[head[i]] = i < cells.Length ? cells[i].Trim() : string.Empty;
            }
            rows.Add(row);
        }
        return rows;
    }
}
