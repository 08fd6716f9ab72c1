/*
 * Holds an int amount plus display settings set through chained calls, and turns it into text.
 * ToString formats the number, then adds the prefix, then a space and the postfix, applies
 * textFormat and finally wraps everything in red rich-text color when error is set. ToString(int)
 * does the same but appends "/balance" right after the number, before the prefix.
 */
using UnityEngine;

public class CibaAmount
{
    public const int K = 1000;
    public const int M = 1000000;
    public const int B = 1000000000;

    /// <summary>
    /// Only Abbreviated and ThousandSeparated change the number's text; every other value prints
    /// the plain integer.
    /// </summary>
    public enum Format
    {
        None,
        Abbreviated,
        ThousandSeparated,
        k,
        Short,
        Inline,
        Ext1,
        Currency,
        OneDivCurrency,
        SignSeparatorIcon,
        StaticString,
    }

    public enum Unit
    {
        K,
        M,
        B,
    }

    public int amount;
    public Format format = Format.None;
    public bool error;
    public string prefix = string.Empty;
    public string postfix = string.Empty;
    public string textFormat = string.Empty;
    public string textFormatParam1 = string.Empty;

    public CibaAmount(int a)
    {
        this.amount = a;
    }

    /// <summary>
    /// Lets a CibaAmount stand where an int is expected, giving the raw amount with no formatting.
    /// </summary>
    public static implicit operator int(CibaAmount v)
    {
        return v.amount;
    }

    public override string ToString()
    {
        string text = string.Empty;

        switch (format)
        {
            case Format.Abbreviated:
                text = FormatAbbreviate();
                break;
            case Format.ThousandSeparated:
                text = FormatThousandSeparated();
                break;
            default:
                text = amount.ToString();
                break;
        }


        if (prefix != string.Empty)
        {
            text = prefix + text;
        }


        if (postfix != string.Empty)
        {
            // The postfix gets a leading space: amount 5 with postfix "gold" gives "5 gold".
            text = text + " " + postfix;
        }


        if (textFormat != string.Empty)
        {
            // The built text is {0} and textFormatParam1 is {1}; a higher index in textFormat
            // makes string.Format throw FormatException.
            text = string.Format(textFormat, text, textFormatParam1);
        }

        if (error)
        {
            text = "<color=#FF0000FF>"+ text + "</color>";
        }

        return text;
    }

    public string ToString(int balance)
    {
        string text = string.Empty;

        switch (format)
        {
            case Format.Abbreviated:
                text = FormatAbbreviate();
                break;
            case Format.ThousandSeparated:
                text = FormatThousandSeparated();
                break;
            default:
                text = amount.ToString();
                break;
        }

        // With amount 3 and balance 10 this gives "3/10", and prefix "x" then makes it "x3/10".
        text = text + "/" + balance;

        if (prefix != string.Empty)
        {
            text = prefix + text;
        }


        if (postfix != string.Empty)
        {
            text = text + " " + postfix;
        }

        if (textFormat != string.Empty)
        {
            text = string.Format(textFormat, text, textFormatParam1);
        }

        if (error)
        {
            text = "<color=#FF0000FF>" + text + "</color>";
        }

        return text;
    }

    public CibaAmount Abbreviate()
    {
        format = Format.Abbreviated;
        return this;
    }

    public CibaAmount ThousandSeparate()
    {
        format = Format.ThousandSeparated;
        return this;
    }


    public CibaAmount ErrorCheck(bool e)
    {
        error = e;
        return this;
    }

    public CibaAmount Prefix(string x)
    {
        prefix = x;
        return this;
    }

    public CibaAmount Postfix(string x)
    {
        postfix = x;
        return this;
    }

    public CibaAmount TextFormat(string x, string param1 ="")
    {
        textFormat = x;
        textFormatParam1 = param1;
        return this;
    }

    /// <summary>
    /// Keeps at most four digits of the scaled value and cuts after the fourth without rounding:
    /// 150000000 gives "150M", and 123456 gives 123.456, cut to "123.4K"; values below 100000 print
    /// whole.
    /// </summary>
    string FormatAbbreviate()
    {
        if (amount >= 100000000)
        {
            float temp = amount / (float)CibaAmount.M;
            string str = temp.ToString();
            int count = 0;
            int i;
            // The count skips the decimal separator; i ends just past the fourth digit, or at the
            // string's end when there are fewer digits.
            for (i = 0; i < str.Length; i++)
            {
                if (char.IsDigit(str[i]))
                {
                    count++;
                    if (count >= 4)
                    {
                        i++;
                        break;
                    }
                }
            }

            str = str.Substring(0, i);

            return str + CibaAmount.Unit.M.ToString();
        }
        else if (amount >= 100000)
        {
            float temp = amount / (float)CibaAmount.K;
            string str = temp.ToString();
            int count = 0;
            int i;
            for (i = 0; i < str.Length; i++)
            {
                if (char.IsDigit(str[i]))
                {
                    count++;
                    if (count >= 4)
                    {
                        i++;
                        break;
                    }
                }
            }

            str = str.Substring(0, i);

            return str + CibaAmount.Unit.K.ToString();
        }

        return amount.ToString();
    }

    string FormatThousandSeparated()
    {
        // N0 uses the current culture's group separator, e.g. 1234567 becomes "1,234,567" in
        // English cultures.
        return string.Format("{0:N0}", amount);
    }



}
