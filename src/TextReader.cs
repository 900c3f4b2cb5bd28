/*
 * Parses a whitespace-separated text table into rows of string cells. The constructor reads the
 * whole file as UTF-8 and passes each line to ReadLine. The indexers, GetValue and the enumerator
 * then expose the stored rows by zero-based index. Rows can differ in length, since each row keeps
 * only the cells its own line produced.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// CSV文件解析器
/// </summary>
public class TextReader : IEnumerable
{
    #region 变量

    private List<List<string>> data = new List<List<string>>();

    #endregion

    #region 方法

    //读取文件
    public TextReader(string path)
    {
        byte[] bytes;
        using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            bytes = new byte[fs.Length];
            fs.Read(bytes, 0, (int)fs.Length);
        }
        StringReader sr = new StringReader(Encoding.UTF8.GetString(bytes));
        string line = sr.ReadLine();
        while (line != null)
        {
            ReadLine(line);
            line = sr.ReadLine();
        }
    }

    //读取多少行数据
    public int row
    {
        get
        {
            return data.Count;
        }
    }

    //解析一行数据
    void ReadLine(string line)
    {
        // Stays true only while leading whitespace is being skipped, so # starts a comment only
        // when it is the first non-blank character.
        bool isComment = true;//注释
        bool isInbrace = false;
        bool isEscape = false;
        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (isComment && c == '#')
            {
                //#为注释行
                return;
            }

            // Outside quotes, a run of tabs or spaces ends the current cell. Repeated separators
            // add no empty cells, because the buffer is already empty.
            if (c == '\t' || c == ' ')
            {
                //非Inbrace中的Tab和Space被跳过
                if (isComment)
                    continue;

                //获取末尾的Tab和Space
                if (isInbrace)
                    cell.Append(c);
                else if (cell.Length > 0)
                {
                    row.Add(cell.ToString());
                    cell = new StringBuilder();
                }
            }
            else
            {
                isComment = false;
                // A backslash makes the next backslash or double quote literal instead of acting
                // as an escape or a quote toggle.
                if (c == '\\')
                {
                    //转义字符
                    if (isEscape)
                    {
                        cell.Append(c);
                        isEscape = false;
                    }
                    else
                        isEscape = true;
                }
                else if (c == '"')
                {
                    // Quotes themselves are dropped and only switch whether spaces are kept. For
                    // example, a "b c" d gives the cells a, b c and d, and text touching a quote
                    // joins the same cell.
                    if (isEscape)
                    {
                        cell.Append(c);
                        isEscape = false;
                    }
                    else if (isInbrace)
                        isInbrace = false;
                    else
                        isInbrace = true;
                }
                else
                {
                    cell.Append(c);
                    isEscape = false;
                }
            }//非Tab和Space

        }//for
        if (cell.Length > 0)
            row.Add(cell.ToString());
        // Blank, whitespace-only and comment lines add no row, so row indices count only data
        // lines.
        if (row.Count > 0)
            data.Add(row);
    }

    public IEnumerator GetEnumerator()
    {
        foreach (List<string> row in data)
            yield return row;
    }

    #endregion


    #region 索引器


    //从0开始
    public List<string> this[int row]
    {
        get
        {
            return GetValue(row);
        }
    }

    //从0开始
    public string this[int row, int col]
    {
        get
        {
            return GetValue(row, col);
        }
    }


    #endregion

    //获取一行的数据
    public List<string> GetValue(int row)
    {
        // A row or column index out of range throws from the List indexer.
        return data[row];
    }

    //获取一个单元格数据
    public string GetValue(int row, int col)
    {
        return data[row][col];
    }
}
