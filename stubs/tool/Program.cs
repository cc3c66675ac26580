// Stand-in for tool.exe, the log analyser that the program starts as
//   tool.exe "<log file>,<result folder>"
// It splits the collected log into its commands (a prompt line "<host>#<command>" and the
// output up to the next prompt) and judges each command's output:
//   the device did not know the command ("% Unknown command", "Invalid input") -> 待确认
//   "error", "fail" or "down" in the output                                     -> 有问题
//   a percentage of 80% or more                                                 -> 有风险
//   anything else                                                               -> 无风险
// Into the result folder it writes one "<id>---<result>---<command>.txt" per command (its
// output), the details of the items to look at, with the output lines that decided them, in
// ProblemItem.txt, RiskItem.txt and UncomfirmItem.txt ("风险ID：<id>" blocks ending in a "----"
// line), and last TotalItem.txt with the counts and the score on its last line after twenty "#".
//
//   tool.exe "<log before>,<log after>,<result folder>"
// compares the two logs command by command and writes CheckResult.txt: a line per command,
// "<command>：相同", "：有变化", "：仅调整前有" or "：仅调整后有".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

static class Program
{
    static readonly Encoding Gb2312 = Encoding.GetEncoding("GB2312");

    static int Main(string[] args)
    {
        string[] parts = string.Join(" ", args).Trim('"').Split(',');
        if (parts.Length < 2 || !File.Exists(parts[0]))
        {
            Console.Error.WriteLine("usage: tool.exe \"<log file>,<result folder>\" or \"<log before>,<log after>,<result folder>\"");
            return 1;
        }
        if (parts.Length > 2)
        {
            Directory.CreateDirectory(parts[2]);
            Compare(File.ReadAllLines(parts[0], Gb2312), File.ReadAllLines(parts[1], Gb2312), parts[2]);
            return 0;
        }
        Directory.CreateDirectory(parts[1]);
        Analyse(File.ReadAllLines(parts[0], Gb2312), parts[1]);
        return 0;
    }

    static void Analyse(string[] lines, string folder)
    {
        var details = new Dictionary<string, StringBuilder> { { "有问题", new StringBuilder() }, { "有风险", new StringBuilder() }, { "待确认", new StringBuilder() } };
        var counts = new Dictionary<string, int> { { "有问题", 0 }, { "有风险", 0 }, { "待确认", 0 }, { "无风险", 0 } };
        int id = 0;
        foreach (var command in Commands(lines))
        {
            id++;
            string output = string.Join("\r\n", command.Value);
            string result = Judge(output);
            counts[result]++;
            string name = Regex.Replace(command.Key, @"[\\/:*?""<>|\-]", "_");
            File.WriteAllText(Path.Combine(folder, string.Format("{0}---{1}---{2}.txt", id, result, name)), output, Gb2312);
            if (details.ContainsKey(result))
            {
                details[result].AppendFormat("风险ID：{0}\r\n风险描述：{1}的输出{2}\r\n{3}\r\n处理建议：{4}\r\n----------\r\n",
                    id, command.Key, result, string.Join("\r\n", command.Value.Where(line => Judge(line) == result)),
                    result == "待确认" ? "请在环境中检查命令" : "请检查设备");
            }
        }
        File.WriteAllText(Path.Combine(folder, "ProblemItem.txt"), details["有问题"].ToString(), Gb2312);
        File.WriteAllText(Path.Combine(folder, "RiskItem.txt"), details["有风险"].ToString(), Gb2312);
        File.WriteAllText(Path.Combine(folder, "UncomfirmItem.txt"), details["待确认"].ToString(), Gb2312);
        int score = Math.Max(0, 100 - 10 * counts["有问题"] - 5 * counts["有风险"] - 2 * counts["待确认"]);
        File.WriteAllText(Path.Combine(folder, "TotalItem.txt"),
            string.Join("\r\n", counts.Select(c => c.Key + ":" + c.Value)) + "\r\n####################" + score + "\r\n", Gb2312);
    }

    static void Compare(string[] before, string[] after, string folder)
    {
        var beforeCommands = Commands(before).GroupBy(c => c.Key).ToDictionary(g => g.Key, g => string.Join("\n", g.First().Value));
        var afterCommands = Commands(after).GroupBy(c => c.Key).ToDictionary(g => g.Key, g => string.Join("\n", g.First().Value));
        var result = new StringBuilder();
        foreach (var command in beforeCommands.Keys.Union(afterCommands.Keys))
        {
            string text;
            if (!afterCommands.ContainsKey(command)) text = "仅调整前有";
            else if (!beforeCommands.ContainsKey(command)) text = "仅调整后有";
            else text = beforeCommands[command] == afterCommands[command] ? "相同" : "有变化";
            result.AppendFormat("{0}：{1}\r\n", command, text);
        }
        File.WriteAllText(Path.Combine(folder, "CheckResult.txt"), result.ToString(), Gb2312);
    }

    static string Judge(string output)
    {
        if (output.Contains("% Unknown command") || output.Contains("Invalid input")) return "待确认";
        if (Regex.IsMatch(output, @"\b(error|fail\w*|down)\b", RegexOptions.IgnoreCase)) return "有问题";
        if (Regex.Matches(output, @"(\d+)%").Cast<Match>().Any(m => int.Parse(m.Groups[1].Value) >= 80)) return "有风险";
        return "无风险";
    }

    /// <summary>
    /// Each command of the log with its output lines.
    /// </summary>
    static IEnumerable<KeyValuePair<string, List<string>>> Commands(string[] lines)
    {
        string command = null;
        var output = new List<string>();
        foreach (var line in lines)
        {
            int prompt = line.IndexOf('#');
            if (prompt > 0 && !line.StartsWith("#"))
            {
                if (command != null) yield return new KeyValuePair<string, List<string>>(command, output);
                command = line.Substring(prompt + 1).Trim();
                output = new List<string>();
                if (command.Length == 0) command = null;
            }
            else if (command != null)
            {
                output.Add(line);
            }
        }
        if (command != null) yield return new KeyValuePair<string, List<string>>(command, output);
    }
}
