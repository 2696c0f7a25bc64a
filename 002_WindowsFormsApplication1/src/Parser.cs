/*
 * Splits comma-separated text into items, keeping each bracketed array expression (nested brackets
 * included) as one item. Both splitters find a '[' and call findcorrespondingBracket for its
 * matching ']', then cut that span and one adjacent comma out of the text. getSplit places arrays
 * at caller-given slots and fills the others in order, while getArraySplit appends items to a list
 * recursively.
 */
using System;
using System.Collections.Generic;

namespace Analysis_Part
{
    [Serializable]
    public class Parser
    {


        public Parser() { }

        /// <summary>
        /// info gives, in order of appearance, the result slot for each bracketed expression;
        /// "a,[1,2],b" with info {1} and basetypes 3 yields {"a","[1,2]","b"}.
        /// </summary>
        public static string[] getSplit(string temp, int[] info, int basetypes)
        {
            string[] splitted = new string[basetypes];
            string splitstring = temp;
            for (int i = 0; i < info.Length; i++)
            {
                int startNew = splitstring.IndexOf("[");
                int endNew = findcorrespondingBracket(splitstring, startNew);
                string arrayExpression = splitstring.Substring(startNew, endNew - startNew + 1);
                splitted[info[i]] = arrayExpression;
                // Removes the array with one neighbouring comma: the preceding one when the array
                // ends the text, none when it is the whole text, else the following one, so the
                // remainder stays a plain comma list.
                if (endNew == splitstring.Length - 1 && startNew != 0)
                    splitstring = splitstring.Remove(startNew - 1, ((endNew) - startNew) + 1 + 1);
                else
                {
                    if (startNew == 0 && endNew == splitstring.Length - 1)
                        splitstring = splitstring.Remove(startNew, ((endNew) - startNew) + 1);
                    else
                        splitstring = splitstring.Remove(startNew, ((endNew) - startNew) + 2);
                }
            }
            string[] last = splitstring.Split(',');
            int lastCount = 0;
            for (int i = 0; i < splitted.Length; i++)
            {
                // Empty slots take the leftover items in order; lastCount counts the array slots
                // already passed so the index into last skips them.
                if (splitted[i] == null)
                {
                    splitted[i] = last[i - lastCount];
                }
                else lastCount++;
            }
            return splitted;
        }

        public static void getArraySplit(string temp, ref List<string> values)
        {
            int indexStartArray = temp.IndexOf('[');
            if (indexStartArray >= 0)
            {
                if (indexStartArray > 0)
                {
                    // A length of indexStartArray - 1 drops the comma just before the '['.
                    string[] temp2 = temp.Substring(0, indexStartArray - 1).Split(',');
                    for (int i = 0; i < temp2.Length; i++)
                    {
                        values.Add(temp2[i]);
                    }
                }
                temp = temp.Remove(0, indexStartArray);
                int indexEndArray = findcorrespondingBracket(temp, 0);
                // With no matching ']', the rest of the text is taken as the array.
                if (indexEndArray < 0) indexEndArray = temp.Length - 1;
                values.Add(temp.Substring(0, indexEndArray + 1));
                if (indexEndArray == temp.Length - 1)
                    temp = temp.Remove(0, indexEndArray + 1);
                else
                    temp = temp.Remove(0, indexEndArray + 1 + 1);
                if (temp.Length > 0)
                {
                    getArraySplit(temp, ref values);
                }
            }
            else
            {
                string[] temp2 = temp.Split(',');
                for (int i = 0; i < temp2.Length; i++)
                {
                    values.Add(temp2[i]);
                }
            }
        }

        public static int findcorrespondingBracket(string str, int start)
        {
            // Expects str[start] to be '['; counter is the bracket depth, and the first index
            // where it falls to zero is returned, or -1 if it never does.
            int counter = 1;
            for (int i = start + 1; i < str.Length; i++)
            {
                if (str[i] == '[')
                {
                    counter++;
                }
                if (str[i] == ']')
                {
                    counter--;
                }
                if (counter == 0)
                {
                    return i;
                }
            }
            return -1;
        }

    }
}
