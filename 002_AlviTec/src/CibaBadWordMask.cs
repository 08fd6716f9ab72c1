/*
 * Stores blocked words in a character tree and tests strings against it. Init splits the text into
 * words, and Add files each word under the node reached by its first characters, at most three
 * levels deep, keeping the whole word in that node's set. Match walks the same path and compares
 * the whole word with each set it passes. Check runs Match on every substring of its input.
 */
using System.Collections.Generic;
using System.IO;

public class CibaBadWordMask
{
    class Node
    {
        Dictionary<char, Node> _children = new Dictionary<char, Node>();
        HashSet<string> leafs = new HashSet<string>();

        public Node()
        {

        }

        public void Add(string word, int pos)
        {
            // Example: "abcdef" descends a, b, c and is stored at depth three; "ab" stops under a,
            // since only its last character is left; a one-letter word stays in the root set.
            if (pos >= (word.Length - 1) || pos >= layerCount)
            {
                leafs.Add(word);
                return;
            }
            Node node;
            if (!_children.TryGetValue(word[pos], out node))
            {
                node = new Node();
                _children.Add(word[pos], node);
            }
            node.Add(word, pos + 1);
        }

        public bool Find(string word, int pos)
        {
            // The whole word is compared at each level, so "ab", stored under a, is found on the
            // second call before the path runs out.
            if (leafs.Contains(word))
            {
                return true;
            }
            Node node;
            if (!_children.TryGetValue(word[pos], out node))
            {
                return false;
            }
            if (pos == (word.Length - 1))
            {
                return false;
            }
            return node.Find(word, pos + 1);
        }
    }

    const int layerCount = 3;

    Node _root = new Node();

    public CibaBadWordMask()
    {

    }

    public void Init(string text)
    {
        if (text == null || text == string.Empty)
            return;
        StringReader reader = new StringReader(text);
        string line = null;
        char split = ',';
        while ((line = reader.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == string.Empty || line[0] == '#')
            {
                continue;
            }
            if (line.StartsWith("$split="))
            {
                // A line such as "$split=|" changes the separator for every line after it; until
                // then a comma is used.
                split = line.Substring("$split=".Length)[0];
                continue;
            }

            string[] words = line.Split(split);
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i].Trim();
                // Duplicate words land in the same node's HashSet, so they are kept once.
                if (word != string.Empty)
                    _root.Add(word, 0);
            }
        }
    }

    /// <summary>
    /// 完全匹配一个词
    /// </summary>
    public bool Match(string word)
    {
        return _root.Find(word, 0);
    }

    /// <summary>
    /// 能在字符串中找到一个屏蔽字
    /// </summary>
    public bool Check(string str)
    {
        // Returns false on the first match, so true means no substring matched. For "xabcy" every
        // substring starting at index 0 is tried first, then those from index 1, where "abc"
        // matches.
        for (int i = 0; i < str.Length; i++)
        {
            for (int j = 1; j < str.Length - i + 1; j++)
            {
                string word = str.Substring(i, j);
                if (Match(word))
                {
                    return false;
                }
            }
        }
        return true;
    }
}
