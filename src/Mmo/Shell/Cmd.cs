/*
 * Holds one parsed shell command: its raw text, its name and its argument list.
 */
namespace Mmo.Shell
{
    public class Cmd
    {
        /// <summary>
        /// 命令文本
        /// </summary>
        public string Text;

        /// <summary>
        /// 命令名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 命令参数列表，第一个为命令名称
        /// </summary>
        public CmdArguments Arguments;

        public Cmd(string text, string name, CmdArguments arguments)
        {
            Text = text;
            Name = name;
            Arguments = arguments;
        }
    }
}
