/*
 * Loads one XML language file into shared static state and looks up translated strings by section
 * and key, falling back to the caller's default text. SetLang must run before GetLang can return
 * anything but defaults.
 */
using System;
using System.Xml;

namespace BririZo
{
    class Language
    {
        private static XmlDocument LangXML = new XmlDocument();
        private static XmlNode LangRoot = null;
        /// <summary>
        /// 加载语言文件
        /// </summary>
        /// <param name="langname">语言文件名称</param>
        public static void SetLang(string langname)
        {
            try
            {
                // Any load or parse failure clears LangRoot, so every later lookup returns its
                // default.
                LangXML.Load(AppDomain.CurrentDomain.BaseDirectory + "\\lang\\" + langname + ".xml");
                LangRoot = LangXML.SelectSingleNode("LanguageInfo");  //获得根节点
            }
            catch
            {
                LangRoot = null;
            }
        }
        /// <summary>
        /// 获得语言翻译
        /// </summary>
        /// <param name="ClassName">类名称</param>
        /// <param name="TextName">代码中的文本名称</param>
        /// <param name="DefaultText">如果在xml语言文件中找不到指定的返回Text则返回DefaultText</param>
        /// <returns>返回对应类名中对应的语言内容</returns>
        public static string GetLang(string ClassName, string TextName,string DefaultText)
        {
            try
            {
                // Looks up LanguageInfo/ClassName/TextName; a missing node, blank text or an XPath
                // error all yield DefaultText.
                if (LangRoot != null)
                {
                    XmlNode ClassNode = LangRoot.SelectSingleNode(ClassName);   //获得类名称结点
                    if (ClassNode != null)
                    {
                        XmlNode TextNode = ClassNode.SelectSingleNode(TextName);    //获得内部结点
                        if (TextNode != null)
                        {
                            // Whitespace is trimmed, so an entry of only spaces also counts as
                            // missing.
                            string text = TextNode.InnerText.Trim();
                            if (text != "")
                                return text;
                        }
                    }
                }
            }
            catch
            {
            }
            return DefaultText;
        }
    }
}
