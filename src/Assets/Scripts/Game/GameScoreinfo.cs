/*
 * Stores one score record and converts it to and from a score XML element. Save writes the score,
 * scoreid and time attributes, and Open parses the same three back with int.Parse, which throws on
 * a missing or non-integer value.
 */
using System.Xml;
using UnityEngine;

public class GameScoreinfo : CellDataInfo
{
    public int score;
    public int scoreId;
    public int time;
    public GameScoreinfo()
    {
    }


    public string Save()
    {
        string s = string.Format("<score score=\"{0}\" scoreid=\"{1}\" time=\"{2}\"></score>",
            score, scoreId,time);
        return s;
    }


    public void Open(XmlElement peoElm)
    {
        score = int.Parse(peoElm.GetAttribute("score"));
        scoreId = int.Parse(peoElm.GetAttribute("scoreid"));
        time = int.Parse(peoElm.GetAttribute("time"));
    }
}
