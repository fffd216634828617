/*
 * Masks filter words in a string. The word list is loaded from CSVDataInfo.wordFilterInfos, and
 * filter reloads it on every call. Each word's letters are matched in order, ignoring case.
 * Letters may sit only a few characters apart, as set by filter_deep. The matched span is
 * overwritten and the search runs again until that word no longer matches.
 */
using System.Collections.Generic;

public class WordFilter
{
    static public List<string> s_filters = new List<string>();

    /*
     * result_str : 过滤结果字符串
     * replace_str : 替换字符串
     * filter_deep : 过滤深度，默认为 1。例如过滤词为 '尼玛' ，当内容字符串 content = '我尼。玛' 时，filter_deep = 1 会过滤 '尼玛' 的过滤，为 0 则不会过滤
     * check_only : 仅检查,不过滤
     */
	static public void InitFilters ()
	{
		// Clearing first keeps repeated loads from adding duplicate entries.
		s_filters.Clear();

		var infos = CSVDataInfo.wordFilterInfos;

		foreach(var _element in infos)
		{
			if(!string.IsNullOrEmpty(_element.filterStr))
				s_filters.Add (_element.filterStr);

		}
	}

    /// <summary>
    /// Returns true when any span was masked, or at the first match when check_only is set, with
    /// result_str left as the untouched, possibly trimmed, input.
    /// </summary>
    static public bool filter(string content, out string result_str, int filter_deep = 1, bool check_only = false, bool bTrim = false, string replace_str = "*")
    {
        string _content = content;
        if (bTrim)
        {
            _content = _content.Trim();
        }
        result_str = _content;
        InitFilters();
        if (s_filters == null)
        {
            return false;
        }
        bool b_have_filter = false;
        foreach (string f_str in s_filters)
        {
            // Occurrences of the replacement text are removed from the word, so a word made only
            // of that text is skipped.
            string _f_str = f_str.Replace(replace_str, string.Empty);
            if (_f_str.Length == 0) {
                continue;
            }
            bool b_continue = true;
            // Each pass masks one occurrence, then searches the updated text again for the same
            // word.
            while (b_continue)
            {
				int start_index = -1;
				int end_index = -1;
				for(int i = 0;i < _f_str.Length;i++)
				{
					string sub_f_str = _f_str.Substring(i,1);
					if(sub_f_str == replace_str)
						continue;
					// The scan stops once the next search would start past the end of the content.
					if (end_index + 1 >= _content.Length)
					{
						b_continue = false;
						break;
					}
					int _end_index = _content.IndexOf(sub_f_str, end_index + 1, System.StringComparison.OrdinalIgnoreCase);
					if (_end_index == -1)
					{
						b_continue = false;
						break;
					}
					// With filter_deep 1, matched letters at 3 and 5 pass; at 3 and 6 the search
					// for this word restarts just after the first matched letter.
					if (i > 0 && (_end_index - end_index) > (filter_deep + 1))
					{
						i = -1;
						// The retry starts just after the first matched letter rather than after
						// the failed one.
						end_index = start_index;
						start_index = -1;
						continue;
					}
					end_index = _end_index;
					if (start_index == -1)
					{
						start_index = _end_index;
					}
				}

				//找到过滤的底线词
				if (b_continue)
                {
                    if (check_only)
                    {
                        return true;
                    }
                    b_have_filter = true;
                    string before_str = _content.Substring(0, start_index);
                    // Every character of the span is replaced, gaps included: with filter_deep 1,
                    // word "bc" in "abXcd" matches 1..3 and gives "a***d".
                    for (int _i = start_index; _i <= end_index; _i++)
                    {
                        before_str += replace_str;
                    }
                    string after_str = _content.Substring(end_index + 1);
                    _content = before_str + after_str;
                }
            }
        }
        result_str = _content;

        return b_have_filter;
    }

}
