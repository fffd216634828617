/*
 * Builds a list of strings with one entry per row of the shared map_mode table, taking from every
 * row the single column that belongs to a given level key. Keys that contain an underscore are
 * matched by exact name against a fixed set: nineteen numbered keys from 13_1 to 110_2, and the
 * ac_ grid from ac_1_1_1 to ac_5_5_15. Each matched key copies its column from every row, in row
 * order. Keys without an underscore are parsed as an integer and passed to the GetMapInfo overload
 * that takes an int, and that overload's list is returned unchanged. An unknown underscore key
 * only writes a log line and returns an empty list. By the result alone, a caller cannot tell that
 * case apart from a matched key on an empty table.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CSVDataInfo
{
    /// <summary>
    /// Reads the static map_mode table, which must already hold its rows when this is called,
    /// because its Count is taken before either branch runs. If levelText is null, the Contains
    /// call below throws NullReferenceException. An empty string has no underscore, so it goes to
    /// int.Parse, which throws FormatException. Neither exception is caught here, so both reach the
    /// caller. In the underscore branch the returned list is created in this method, so a caller
    /// that edits it does not change map_mode.
    /// </summary>
    public static List<string> GetMapInfo(string levelText)
    {
        // Starts empty. Each matched case appends exactly length strings and the default case
        // appends none, so in the underscore branch the final Count is either map_mode.Count or
        // zero. In the branch without an underscore, this list is discarded and replaced by
        // whatever the int overload returns.
        List<string> ele = new List<string> ();
        // Read once, before the branch, so every copy loop below uses the same bound and runs i
        // from 0 to length - 1, visiting each row once in index order. Example: a table of 4 rows
        // gives 4 strings for any matched key. With 0 rows, every matched key gives an empty list,
        // the same result as an unknown key. The read happens even on the numeric path, which does
        // not use it, so map_mode must not be null there either.
        int length = map_mode.Count;

       
        // The underscore alone picks the route. Any key that contains one is looked up by name and
        // is never parsed. So 13_9 ends in the default log and an empty list, not in a parse
        // error. A key with no underscore, such as 13, must be a whole number. string.Contains
        // with a string argument is an ordinal, case-sensitive search, so only the plain
        // underscore character counts.
        if (levelText.Contains ("_"))
        {
            // A C# switch on a string compares exact, case-sensitive values. So AC_1_1_1, a key
            // with a trailing space, or a leading-zero form such as 013_1 matches no label and
            // goes to default. Every case has the same shape: walk all rows, copy one named column
            // from each into ele, then break. Because all labels are distinct constants, the order
            // of the cases has no effect on which one runs.
            switch (levelText)
            {
            // The plain numbered keys come first, nineteen of them, running from 13_1 up to 110_2.
            // Each maps to the column named element followed by the key, so 13_1 reads
            // element13_1. Trace with three rows A, B and C: ele becomes [A.element13_1,
            // B.element13_1, C.element13_1], in that order, and no other column of those rows is
            // read.
            case "13_1":
                // This loop keeps index i of the result aligned with row i of map_mode. Skipping a
                // row, stopping early, or walking in another order would break that one-to-one
                // pairing between returned strings and table rows.
                for (int i = 0; i < length; i++)
                {
                    // Each value is added exactly as the row holds it, with no trimming, parsing
                    // or check. An empty or null value still takes its slot, which keeps every
                    // later string at the index of its own row.
                    ele.Add(map_mode [i].element13_1);
                }
                break;
            // 13_2 shares a prefix with 13_1 but reads its own column, element13_2. The two lists
            // have the same length and row order, but their contents come from different fields.
            case "13_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element13_2);
                }
                break;
            // 16_1 has no companion such as 16_2 in this switch. A request for 16_2 logs the
            // default message and returns an empty list; it does not fall back to 16_1.
            case "16_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element16_1);
                }
                break;
            // The digits in a numbered key are never parsed or compared as numbers here; only the
            // exact text matters. So 27_1 matches, while 27_01 or 27_1.0 fall through to default.
            case "27_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element27_1);
                }
                break;
            // Three keys share the 32 prefix: 32_1, 32_2 and 32_3, each mapped to its own
            // element32_ column. No 32_4 label exists, so that key would take the default path and
            // come back empty.
            case "32_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element32_1);
                }
                break;
            // For key 32_2 with rows X and Y, the result is [X.element32_2, Y.element32_2].
            // element32_1 and element32_3 are not read during this call.
            case "32_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element32_2);
                }
                break;
            // 32_3 is the last of the 32 keys. Like every case, its loop does not depend on what
            // the values contain, so the count it returns is fixed by the number of rows.
            case "32_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element32_3);
                }
                break;
            // 42_1 reads element42_1. The loop never stops early, even when a value is empty, so
            // the length of the result always equals the number of rows in the table.
            case "42_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element42_1);
                }
                break;
            // Worked example for 55_1: with map_mode holding 10 rows, the result has 10 strings,
            // and position 7 holds row 7's element55_1.
            case "55_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element55_1);
                }
                break;
            // 70_1 and 70_2 are two separate keys with separate columns. Asking for one never
            // pulls values from the other.
            case "70_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element70_1);
                }
                break;
            case "70_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element70_2);
                }
                break;
            // 79_1 stands alone: no other 79 key is listed, and the key is matched only as whole
            // text.
            case "79_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element79_1);
                }
                break;
            // 87_1 and 87_2 follow the same pattern. Each call for one of them reads exactly one
            // column per row and nothing else from the table.
            case "87_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element87_1);
                }
                break;
            case "87_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element87_2);
                }
                break;
            // Keys 100_1 to 100_3 show that the number of digits before the underscore makes no
            // difference. 100_1 reads element100_1 in the same way that 13_1 reads element13_1.
            case "100_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element100_1);
                }
                break;
            case "100_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element100_2);
                }
                break;
            // 100_3 is the highest suffix in the 100 keys. 100_4 has no label and would return an
            // empty list after logging.
            case "100_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element100_3);
                }
                break;
            // 110_1 and 110_2 are the last numbered keys. After them the switch moves on to the
            // ac_ family, which names its columns differently.
            case "110_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element110_1);
                }
                break;
            // 110_2 closes the numbered keys, so with the earlier labels the switch has nineteen
            // keys of this form.
            case "110_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].element110_2);
                }
                break;
            // The ac_ keys use the key itself as the column name, with no element prefix, so
            // ac_1_1_1 reads map_mode[i].ac_1_1_1. They form a grid of three numbers. The first
            // and second run from 1 to 5 and the third from 1 to 15, giving 375 cases. Every one
            // of them uses the same copy loop as the numbered keys.
            case "ac_1_1_1":
                // The same captured length bounds this loop. For one table, all 375 ac_ cases
                // return lists of equal length, and index i refers to the same row whichever ac_
                // key is requested.
                for (int i = 0; i < length; i++)
                {
                    // The row object is fetched again for each i through map_mode[i], and nothing
                    // is cached between calls. So each call sees whatever the rows hold at the
                    // time it runs.
                    ele.Add(map_mode [i].ac_1_1_1);
                }
                break;
            // Neighbouring keys such as ac_1_1_1 and ac_1_1_2 read separate fields. Nothing in
            // this switch shares or merges values between two keys.
            case "ac_1_1_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_2);
                }
                break;
            case "ac_1_1_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_3);
                }
                break;
            case "ac_1_1_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_4);
                }
                break;
            case "ac_1_1_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_5);
                }
                break;
            case "ac_1_1_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_6);
                }
                break;
            case "ac_1_1_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_7);
                }
                break;
            case "ac_1_1_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_8);
                }
                break;
            case "ac_1_1_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_9);
                }
                break;
            case "ac_1_1_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_10);
                }
                break;
            case "ac_1_1_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_11);
                }
                break;
            case "ac_1_1_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_12);
                }
                break;
            case "ac_1_1_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_13);
                }
                break;
            case "ac_1_1_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_14);
                }
                break;
            // ac_1_1_15 is the highest third number in any group. A key such as ac_1_1_16 matches
            // no label, so it logs and returns empty.
            case "ac_1_1_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_1_15);
                }
                break;
            // Here the second number moves to 2 and the third starts again at 1. Between ac_1_1_15
            // and this label, nothing like ac_1_1_16 exists, so the grid has no overflow into a
            // sixteenth entry.
            case "ac_1_2_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_1);
                }
                break;
            case "ac_1_2_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_2);
                }
                break;
            case "ac_1_2_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_3);
                }
                break;
            case "ac_1_2_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_4);
                }
                break;
            case "ac_1_2_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_5);
                }
                break;
            case "ac_1_2_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_6);
                }
                break;
            case "ac_1_2_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_7);
                }
                break;
            case "ac_1_2_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_8);
                }
                break;
            case "ac_1_2_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_9);
                }
                break;
            case "ac_1_2_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_10);
                }
                break;
            case "ac_1_2_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_11);
                }
                break;
            case "ac_1_2_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_12);
                }
                break;
            case "ac_1_2_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_13);
                }
                break;
            case "ac_1_2_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_14);
                }
                break;
            case "ac_1_2_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_2_15);
                }
                break;
            // Trace for this group: with rows R0 and R1, key ac_1_3_4 gives [R0.ac_1_3_4,
            // R1.ac_1_3_4]. Key ac_1_3_5 gives [R0.ac_1_3_5, R1.ac_1_3_5]. Both lists have length
            // 2 and are aligned by row.
            case "ac_1_3_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_1);
                }
                break;
            case "ac_1_3_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_2);
                }
                break;
            case "ac_1_3_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_3);
                }
                break;
            case "ac_1_3_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_4);
                }
                break;
            case "ac_1_3_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_5);
                }
                break;
            case "ac_1_3_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_6);
                }
                break;
            case "ac_1_3_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_7);
                }
                break;
            case "ac_1_3_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_8);
                }
                break;
            case "ac_1_3_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_9);
                }
                break;
            case "ac_1_3_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_10);
                }
                break;
            case "ac_1_3_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_11);
                }
                break;
            case "ac_1_3_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_12);
                }
                break;
            case "ac_1_3_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_13);
                }
                break;
            case "ac_1_3_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_14);
                }
                break;
            case "ac_1_3_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_3_15);
                }
                break;
            // The numbers inside an ac_ key are matched as text and never parsed, even though they
            // look numeric. So ac_1_4_01 is not ac_1_4_1 and lands in default. The int.Parse path
            // further down is never reached by any ac_ key, because each one contains an
            // underscore.
            case "ac_1_4_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_1);
                }
                break;
            case "ac_1_4_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_2);
                }
                break;
            case "ac_1_4_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_3);
                }
                break;
            case "ac_1_4_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_4);
                }
                break;
            case "ac_1_4_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_5);
                }
                break;
            case "ac_1_4_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_6);
                }
                break;
            case "ac_1_4_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_7);
                }
                break;
            case "ac_1_4_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_8);
                }
                break;
            case "ac_1_4_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_9);
                }
                break;
            case "ac_1_4_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_10);
                }
                break;
            case "ac_1_4_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_11);
                }
                break;
            case "ac_1_4_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_12);
                }
                break;
            case "ac_1_4_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_13);
                }
                break;
            case "ac_1_4_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_14);
                }
                break;
            case "ac_1_4_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_4_15);
                }
                break;
            // ac_1_5 is the last second number in the first block. Keys such as ac_1_6_1 have no
            // label and return empty after the log line.
            case "ac_1_5_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_1);
                }
                break;
            case "ac_1_5_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_2);
                }
                break;
            case "ac_1_5_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_3);
                }
                break;
            case "ac_1_5_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_4);
                }
                break;
            case "ac_1_5_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_5);
                }
                break;
            case "ac_1_5_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_6);
                }
                break;
            case "ac_1_5_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_7);
                }
                break;
            case "ac_1_5_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_8);
                }
                break;
            case "ac_1_5_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_9);
                }
                break;
            case "ac_1_5_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_10);
                }
                break;
            case "ac_1_5_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_11);
                }
                break;
            case "ac_1_5_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_12);
                }
                break;
            case "ac_1_5_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_13);
                }
                break;
            case "ac_1_5_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_14);
                }
                break;
            // ac_1_5_15 ends the first block of 75 keys. The next label starts the block whose
            // first number is 2.
            case "ac_1_5_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_1_5_15);
                }
                break;
            // The block with first number 2 repeats the same layout: five groups of fifteen, each
            // key reading the field of the same name. So ac_2_1_1 reads map_mode[i].ac_2_1_1 and
            // no field from block 1.
            case "ac_2_1_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_1);
                }
                break;
            case "ac_2_1_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_2);
                }
                break;
            case "ac_2_1_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_3);
                }
                break;
            case "ac_2_1_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_4);
                }
                break;
            case "ac_2_1_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_5);
                }
                break;
            case "ac_2_1_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_6);
                }
                break;
            case "ac_2_1_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_7);
                }
                break;
            case "ac_2_1_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_8);
                }
                break;
            case "ac_2_1_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_9);
                }
                break;
            case "ac_2_1_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_10);
                }
                break;
            case "ac_2_1_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_11);
                }
                break;
            case "ac_2_1_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_12);
                }
                break;
            case "ac_2_1_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_13);
                }
                break;
            case "ac_2_1_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_14);
                }
                break;
            case "ac_2_1_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_1_15);
                }
                break;
            // Each case names its field directly in code, so the key set and the row fields must
            // match one for one. Adding a key such as ac_2_2_16 would need both a new case label
            // here and a field of that name on the row type; otherwise the new label would not
            // compile.
            case "ac_2_2_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_1);
                }
                break;
            case "ac_2_2_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_2);
                }
                break;
            case "ac_2_2_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_3);
                }
                break;
            case "ac_2_2_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_4);
                }
                break;
            case "ac_2_2_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_5);
                }
                break;
            case "ac_2_2_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_6);
                }
                break;
            case "ac_2_2_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_7);
                }
                break;
            case "ac_2_2_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_8);
                }
                break;
            case "ac_2_2_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_9);
                }
                break;
            case "ac_2_2_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_10);
                }
                break;
            case "ac_2_2_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_11);
                }
                break;
            case "ac_2_2_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_12);
                }
                break;
            case "ac_2_2_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_13);
                }
                break;
            case "ac_2_2_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_14);
                }
                break;
            case "ac_2_2_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_2_15);
                }
                break;
            // The labels do not have to be in order for lookup to work, because C# requires string
            // case labels to be distinct and matches only the one equal value. The grid order here
            // only groups related keys together.
            case "ac_2_3_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_1);
                }
                break;
            case "ac_2_3_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_2);
                }
                break;
            case "ac_2_3_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_3);
                }
                break;
            case "ac_2_3_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_4);
                }
                break;
            case "ac_2_3_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_5);
                }
                break;
            case "ac_2_3_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_6);
                }
                break;
            case "ac_2_3_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_7);
                }
                break;
            case "ac_2_3_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_8);
                }
                break;
            case "ac_2_3_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_9);
                }
                break;
            case "ac_2_3_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_10);
                }
                break;
            case "ac_2_3_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_11);
                }
                break;
            case "ac_2_3_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_12);
                }
                break;
            case "ac_2_3_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_13);
                }
                break;
            case "ac_2_3_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_14);
                }
                break;
            case "ac_2_3_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_3_15);
                }
                break;
            // Example in this group: with a five-row table, ac_2_4_9 returns five strings at
            // indices 0 to 4, each being that row's ac_2_4_9 value. ac_2_4_10 returns a different
            // five-string list with the same row order.
            case "ac_2_4_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_1);
                }
                break;
            case "ac_2_4_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_2);
                }
                break;
            case "ac_2_4_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_3);
                }
                break;
            case "ac_2_4_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_4);
                }
                break;
            case "ac_2_4_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_5);
                }
                break;
            case "ac_2_4_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_6);
                }
                break;
            case "ac_2_4_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_7);
                }
                break;
            case "ac_2_4_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_8);
                }
                break;
            case "ac_2_4_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_9);
                }
                break;
            case "ac_2_4_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_10);
                }
                break;
            case "ac_2_4_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_11);
                }
                break;
            case "ac_2_4_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_12);
                }
                break;
            case "ac_2_4_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_13);
                }
                break;
            case "ac_2_4_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_14);
                }
                break;
            case "ac_2_4_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_4_15);
                }
                break;
            // ac_2_5 closes the second block. Numbering starts at 1, so ac_2_5_0 has no label, and
            // neither does ac_2_6_1. Both log and come back empty.
            case "ac_2_5_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_1);
                }
                break;
            case "ac_2_5_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_2);
                }
                break;
            case "ac_2_5_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_3);
                }
                break;
            case "ac_2_5_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_4);
                }
                break;
            case "ac_2_5_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_5);
                }
                break;
            case "ac_2_5_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_6);
                }
                break;
            case "ac_2_5_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_7);
                }
                break;
            case "ac_2_5_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_8);
                }
                break;
            case "ac_2_5_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_9);
                }
                break;
            case "ac_2_5_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_10);
                }
                break;
            case "ac_2_5_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_11);
                }
                break;
            case "ac_2_5_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_12);
                }
                break;
            case "ac_2_5_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_13);
                }
                break;
            case "ac_2_5_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_14);
                }
                break;
            case "ac_2_5_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_2_5_15);
                }
                break;
            // The block with first number 3 starts here. The ac prefix must be lower case, so
            // Ac_3_1_1 or AC_3_1_1 fails the exact match and reaches default.
            case "ac_3_1_1":
                // length was fixed before the switch, so this loop does not re-read
                // map_mode.Count. The count seen at the start of the call decides how many rows
                // are copied.
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_1);
                }
                break;
            case "ac_3_1_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_2);
                }
                break;
            case "ac_3_1_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_3);
                }
                break;
            case "ac_3_1_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_4);
                }
                break;
            case "ac_3_1_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_5);
                }
                break;
            case "ac_3_1_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_6);
                }
                break;
            case "ac_3_1_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_7);
                }
                break;
            case "ac_3_1_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_8);
                }
                break;
            case "ac_3_1_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_9);
                }
                break;
            case "ac_3_1_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_10);
                }
                break;
            case "ac_3_1_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_11);
                }
                break;
            case "ac_3_1_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_12);
                }
                break;
            case "ac_3_1_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_13);
                }
                break;
            case "ac_3_1_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_14);
                }
                break;
            case "ac_3_1_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_1_15);
                }
                break;
            // Each case ends with break, and C# requires that. A non-empty case section cannot
            // fall through into the next one, so removing a break here would be a compile error,
            // not a silent merge of two columns.
            case "ac_3_2_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_1);
                }
                break;
            case "ac_3_2_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_2);
                }
                break;
            case "ac_3_2_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_3);
                }
                break;
            case "ac_3_2_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_4);
                }
                break;
            case "ac_3_2_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_5);
                }
                break;
            case "ac_3_2_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_6);
                }
                break;
            case "ac_3_2_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_7);
                }
                break;
            case "ac_3_2_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_8);
                }
                break;
            case "ac_3_2_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_9);
                }
                break;
            case "ac_3_2_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_10);
                }
                break;
            case "ac_3_2_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_11);
                }
                break;
            case "ac_3_2_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_12);
                }
                break;
            case "ac_3_2_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_13);
                }
                break;
            case "ac_3_2_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_14);
                }
                break;
            case "ac_3_2_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_2_15);
                }
                break;
            // A key with too few parts, such as ac_3_3, still contains an underscore. It therefore
            // goes to this switch, not to int.Parse, finds no label, and returns an empty list.
            case "ac_3_3_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_1);
                }
                break;
            case "ac_3_3_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_2);
                }
                break;
            case "ac_3_3_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_3);
                }
                break;
            case "ac_3_3_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_4);
                }
                break;
            case "ac_3_3_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_5);
                }
                break;
            case "ac_3_3_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_6);
                }
                break;
            case "ac_3_3_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_7);
                }
                break;
            case "ac_3_3_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_8);
                }
                break;
            case "ac_3_3_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_9);
                }
                break;
            case "ac_3_3_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_10);
                }
                break;
            case "ac_3_3_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_11);
                }
                break;
            case "ac_3_3_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_12);
                }
                break;
            case "ac_3_3_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_13);
                }
                break;
            case "ac_3_3_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_14);
                }
                break;
            case "ac_3_3_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_3_15);
                }
                break;
            // Within this group, as everywhere, the copy touches only the named field of each row.
            // Fields for other levels on the same row object are neither read nor changed.
            case "ac_3_4_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_1);
                }
                break;
            case "ac_3_4_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_2);
                }
                break;
            case "ac_3_4_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_3);
                }
                break;
            case "ac_3_4_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_4);
                }
                break;
            case "ac_3_4_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_5);
                }
                break;
            case "ac_3_4_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_6);
                }
                break;
            case "ac_3_4_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_7);
                }
                break;
            case "ac_3_4_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_8);
                }
                break;
            case "ac_3_4_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_9);
                }
                break;
            case "ac_3_4_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_10);
                }
                break;
            case "ac_3_4_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_11);
                }
                break;
            case "ac_3_4_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_12);
                }
                break;
            case "ac_3_4_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_13);
                }
                break;
            case "ac_3_4_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_14);
                }
                break;
            case "ac_3_4_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_4_15);
                }
                break;
            // Last group of the third block. Trace: with rows P, Q and R, ac_3_5_15 gives
            // [P.ac_3_5_15, Q.ac_3_5_15, R.ac_3_5_15]. The key after it, ac_3_5_16, does not
            // exist.
            case "ac_3_5_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_1);
                }
                break;
            case "ac_3_5_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_2);
                }
                break;
            case "ac_3_5_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_3);
                }
                break;
            case "ac_3_5_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_4);
                }
                break;
            case "ac_3_5_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_5);
                }
                break;
            case "ac_3_5_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_6);
                }
                break;
            case "ac_3_5_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_7);
                }
                break;
            case "ac_3_5_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_8);
                }
                break;
            case "ac_3_5_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_9);
                }
                break;
            case "ac_3_5_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_10);
                }
                break;
            case "ac_3_5_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_11);
                }
                break;
            case "ac_3_5_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_12);
                }
                break;
            case "ac_3_5_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_13);
                }
                break;
            case "ac_3_5_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_14);
                }
                break;
            case "ac_3_5_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_3_5_15);
                }
                break;
            // The fourth block, with first number 4, begins here and keeps the five-by-fifteen
            // layout. Its 75 labels map to the fields ac_4_1_1 through ac_4_5_15.
            case "ac_4_1_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_1);
                }
                break;
            case "ac_4_1_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_2);
                }
                break;
            case "ac_4_1_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_3);
                }
                break;
            case "ac_4_1_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_4);
                }
                break;
            case "ac_4_1_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_5);
                }
                break;
            case "ac_4_1_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_6);
                }
                break;
            case "ac_4_1_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_7);
                }
                break;
            case "ac_4_1_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_8);
                }
                break;
            case "ac_4_1_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_9);
                }
                break;
            case "ac_4_1_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_10);
                }
                break;
            case "ac_4_1_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_11);
                }
                break;
            case "ac_4_1_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_12);
                }
                break;
            case "ac_4_1_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_13);
                }
                break;
            case "ac_4_1_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_14);
                }
                break;
            case "ac_4_1_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_1_15);
                }
                break;
            // A key with surrounding whitespace, such as " ac_4_2_1", contains an underscore but
            // matches no label, so it returns empty. Unlike int.Parse on the numeric path, the
            // switch ignores no whitespace.
            case "ac_4_2_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_1);
                }
                break;
            case "ac_4_2_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_2);
                }
                break;
            case "ac_4_2_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_3);
                }
                break;
            case "ac_4_2_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_4);
                }
                break;
            case "ac_4_2_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_5);
                }
                break;
            case "ac_4_2_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_6);
                }
                break;
            case "ac_4_2_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_7);
                }
                break;
            case "ac_4_2_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_8);
                }
                break;
            case "ac_4_2_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_9);
                }
                break;
            case "ac_4_2_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_10);
                }
                break;
            case "ac_4_2_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_11);
                }
                break;
            case "ac_4_2_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_12);
                }
                break;
            case "ac_4_2_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_13);
                }
                break;
            case "ac_4_2_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_14);
                }
                break;
            case "ac_4_2_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_2_15);
                }
                break;
            // For any key in this group the result has exactly map_mode.Count strings, even when
            // some rows hold empty text. Callers that need to know whether a row has data must
            // inspect the strings themselves.
            case "ac_4_3_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_1);
                }
                break;
            case "ac_4_3_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_2);
                }
                break;
            case "ac_4_3_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_3);
                }
                break;
            case "ac_4_3_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_4);
                }
                break;
            case "ac_4_3_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_5);
                }
                break;
            case "ac_4_3_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_6);
                }
                break;
            case "ac_4_3_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_7);
                }
                break;
            case "ac_4_3_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_8);
                }
                break;
            case "ac_4_3_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_9);
                }
                break;
            case "ac_4_3_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_10);
                }
                break;
            case "ac_4_3_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_11);
                }
                break;
            case "ac_4_3_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_12);
                }
                break;
            case "ac_4_3_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_13);
                }
                break;
            case "ac_4_3_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_14);
                }
                break;
            case "ac_4_3_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_3_15);
                }
                break;
            // With map_mode empty, ac_4_4_1 returns an empty list without the log line, while an
            // unknown key returns an empty list with it. The log line is the only visible
            // difference between the two.
            case "ac_4_4_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_1);
                }
                break;
            case "ac_4_4_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_2);
                }
                break;
            case "ac_4_4_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_3);
                }
                break;
            case "ac_4_4_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_4);
                }
                break;
            case "ac_4_4_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_5);
                }
                break;
            case "ac_4_4_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_6);
                }
                break;
            case "ac_4_4_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_7);
                }
                break;
            case "ac_4_4_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_8);
                }
                break;
            case "ac_4_4_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_9);
                }
                break;
            case "ac_4_4_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_10);
                }
                break;
            case "ac_4_4_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_11);
                }
                break;
            case "ac_4_4_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_12);
                }
                break;
            case "ac_4_4_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_13);
                }
                break;
            case "ac_4_4_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_14);
                }
                break;
            case "ac_4_4_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_4_15);
                }
                break;
            // ac_4_5 closes the fourth block. After ac_4_5_15 the next label starts the fifth
            // block, the last one in the grid.
            case "ac_4_5_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_1);
                }
                break;
            case "ac_4_5_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_2);
                }
                break;
            case "ac_4_5_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_3);
                }
                break;
            case "ac_4_5_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_4);
                }
                break;
            case "ac_4_5_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_5);
                }
                break;
            case "ac_4_5_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_6);
                }
                break;
            case "ac_4_5_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_7);
                }
                break;
            case "ac_4_5_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_8);
                }
                break;
            case "ac_4_5_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_9);
                }
                break;
            case "ac_4_5_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_10);
                }
                break;
            case "ac_4_5_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_11);
                }
                break;
            case "ac_4_5_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_12);
                }
                break;
            case "ac_4_5_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_13);
                }
                break;
            case "ac_4_5_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_14);
                }
                break;
            case "ac_4_5_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_4_5_15);
                }
                break;
            // The fifth block, with first number 5, is the last. Keys such as ac_6_1_1 have no
            // labels anywhere, so they always take the default path.
            case "ac_5_1_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_1);
                }
                break;
            case "ac_5_1_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_2);
                }
                break;
            case "ac_5_1_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_3);
                }
                break;
            case "ac_5_1_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_4);
                }
                break;
            case "ac_5_1_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_5);
                }
                break;
            case "ac_5_1_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_6);
                }
                break;
            case "ac_5_1_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_7);
                }
                break;
            case "ac_5_1_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_8);
                }
                break;
            case "ac_5_1_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_9);
                }
                break;
            case "ac_5_1_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_10);
                }
                break;
            case "ac_5_1_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_11);
                }
                break;
            case "ac_5_1_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_12);
                }
                break;
            case "ac_5_1_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_13);
                }
                break;
            case "ac_5_1_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_14);
                }
                break;
            case "ac_5_1_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_1_15);
                }
                break;
            // In this group, as in all others, the loop adds values without removing duplicates.
            // Two rows holding the same text give two equal strings at their own indices.
            case "ac_5_2_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_1);
                }
                break;
            case "ac_5_2_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_2);
                }
                break;
            case "ac_5_2_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_3);
                }
                break;
            case "ac_5_2_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_4);
                }
                break;
            case "ac_5_2_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_5);
                }
                break;
            case "ac_5_2_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_6);
                }
                break;
            case "ac_5_2_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_7);
                }
                break;
            case "ac_5_2_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_8);
                }
                break;
            case "ac_5_2_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_9);
                }
                break;
            case "ac_5_2_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_10);
                }
                break;
            case "ac_5_2_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_11);
                }
                break;
            case "ac_5_2_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_12);
                }
                break;
            case "ac_5_2_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_13);
                }
                break;
            case "ac_5_2_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_14);
                }
                break;
            case "ac_5_2_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_2_15);
                }
                break;
            // Trace: with a two-row table whose ac_5_3_7 values are "a" and "", the result is
            // ["a", ""]. The empty value still fills index 1 and keeps row alignment.
            case "ac_5_3_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_1);
                }
                break;
            case "ac_5_3_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_2);
                }
                break;
            case "ac_5_3_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_3);
                }
                break;
            case "ac_5_3_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_4);
                }
                break;
            case "ac_5_3_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_5);
                }
                break;
            case "ac_5_3_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_6);
                }
                break;
            case "ac_5_3_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_7);
                }
                break;
            case "ac_5_3_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_8);
                }
                break;
            case "ac_5_3_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_9);
                }
                break;
            case "ac_5_3_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_10);
                }
                break;
            case "ac_5_3_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_11);
                }
                break;
            case "ac_5_3_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_12);
                }
                break;
            case "ac_5_3_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_13);
                }
                break;
            case "ac_5_3_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_14);
                }
                break;
            case "ac_5_3_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_3_15);
                }
                break;
            // Second-to-last group of the grid. Each key here reads only its same-named field, so
            // the lists for ac_5_4_1 and ac_5_4_2 have equal length but separate contents.
            case "ac_5_4_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_1);
                }
                break;
            case "ac_5_4_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_2);
                }
                break;
            case "ac_5_4_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_3);
                }
                break;
            case "ac_5_4_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_4);
                }
                break;
            case "ac_5_4_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_5);
                }
                break;
            case "ac_5_4_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_6);
                }
                break;
            case "ac_5_4_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_7);
                }
                break;
            case "ac_5_4_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_8);
                }
                break;
            case "ac_5_4_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_9);
                }
                break;
            case "ac_5_4_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_10);
                }
                break;
            case "ac_5_4_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_11);
                }
                break;
            case "ac_5_4_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_12);
                }
                break;
            case "ac_5_4_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_13);
                }
                break;
            case "ac_5_4_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_14);
                }
                break;
            case "ac_5_4_15":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_4_15);
                }
                break;
            // The final group, ac_5_5_1 to ac_5_5_15, completes the grid of 5 × 5 × 15 = 375 ac_
            // keys. Together with the nineteen numbered keys, that gives 394 labelled cases.
            case "ac_5_5_1":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_1);
                }
                break;
            case "ac_5_5_2":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_2);
                }
                break;
            case "ac_5_5_3":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_3);
                }
                break;
            case "ac_5_5_4":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_4);
                }
                break;
            case "ac_5_5_5":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_5);
                }
                break;
            case "ac_5_5_6":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_6);
                }
                break;
            case "ac_5_5_7":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_7);
                }
                break;
            case "ac_5_5_8":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_8);
                }
                break;
            case "ac_5_5_9":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_9);
                }
                break;
            case "ac_5_5_10":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_10);
                }
                break;
            case "ac_5_5_11":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_11);
                }
                break;
            case "ac_5_5_12":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_12);
                }
                break;
            case "ac_5_5_13":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_13);
                }
                break;
            case "ac_5_5_14":
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_14);
                }
                break;
            // ac_5_5_15 is the last named case. Any other underscore key, including ones that look
            // valid such as ac_5_5_16, goes to default.
            case "ac_5_5_15":
                // Like every other case, this one copies length values in row order and then
                // breaks out to the return.
                for (int i = 0; i < length; i++)
                {
                    ele.Add(map_mode [i].ac_5_5_15);
                }
                break;
            // Reached by any underscore key not listed above, such as ac_6_1_1, ac_1_1_16, 13_3 or
            // a key differing only in case or whitespace. ele stays empty and no exception is
            // raised, so the caller receives a list with Count zero.
            default:
                // Debug.Log writes to the Unity console. The message is fixed text and does not
                // include levelText.
                Debug.Log ("no level!");
                // Leaves ele empty and continues to the shared return, the same exit the matched
                // cases use.
                break;
            }
        }
        else
        {
            // Only keys without an underscore get here. int.Parse uses the current culture and
            // allows an optional sign and surrounding whitespace, so " 7 " and "-7" both parse.
            // "7a" or an empty string throws FormatException, and a value outside the Int32 range
            // throws OverflowException; none of these is caught. The parsed int selects the
            // GetMapInfo overload that takes an int, and its list replaces ele. For example, 42
            // calls GetMapInfo(42), while 42_1 is handled by the case above.
            ele = GetMapInfo (int.Parse (levelText));
        }
        // Returns ele from whichever branch ran: map_mode.Count strings for a matched key, an
        // empty list for an unknown underscore key, or the int overload's list for a numeric key.
        return ele;

    }
}
