/*
 * Scores three channels for both sides, then picks the channels that are at risk or open to a
 * sneak raid. Analysis first runs ChlForce.Calc on every channel's units for each side. It then
 * turns the two sides' points into adv, picks the extreme channels, and fills riskChl and
 * sneakRaidChls. Every result field is overwritten on each Analysis call.
 */
using System;
using System.Collections.Generic;

public class VS3Analysis
{
    public class ChlForce
    {
        public int point;

        public int count;

        public float maxDisRate;

        public float averageDisRate;

        public ChlForce()
        {
        }

        /// <summary>
        /// All fields are reset first, so one ChlForce is reused on every analysis. Null units,
        /// special units and other units add nothing.
        /// </summary>
        public void Calc(CibaLinkedList<VSUnitAI> units, bool isMine)
        {
            count = 0;
            maxDisRate = 0f;
            averageDisRate = 0f;
            point = 0;
            float disRateSum = 0f;
            // Progress is 0 at the side's own start line and 1 at its target line, and the signs
            // flip for the opponent. For my side the target is -battleVSBasePosY, so a unit
            // halfway there gets 0.5.
            float startPosY = (!isMine) ? (0f - VSConst.battleVSStartPosY) : VSConst.battleVSStartPosY;
            float basePosY = (!isMine) ? VSConst.battleVSBasePosY : (0f - VSConst.battleVSBasePosY);
            foreach (VSUnitAI unit in units)
            {
                if (unit == null || unit.unit.isSpecial || unit.isOtherUnit)
                {
                    continue;
                }
                count++;
                float disRate;
                UnityEngine.Vector3 position = unit.unit.transform.position;
                disRate = (position.y - startPosY) / (basePosY - startPosY);
                disRateSum += disRate;
                if (disRate > maxDisRate)
                {
                    maxDisRate = disRate;
                }
                VSUnitConfig config = VSUnitConfigDefine.Get(unit.unit.unitName);
                // A unit with a config adds its rounded strength and an assembly unit without one
                // adds 30. Any other unit adds nothing to point.
                if (config != null)
                {
                    point += UnityEngine.Mathf.RoundToInt(config.strength);
                }
                else if (unit.unit.isAssemblyUnit)
                {
                    point += 30;
                }
            }
            // With no counted units, averageDisRate stays 0 instead of dividing by zero.
            if (count > 0)
            {
                averageDisRate = disRateSum / count;
            }
        }
    }

    public VS3Analysis.ChlForce[] myData = new VS3Analysis.ChlForce[3];

    public VS3Analysis.ChlForce[] oppData = new VS3Analysis.ChlForce[3];

    public float[] adv = new float[3];

    public List<int> riskChl = new List<int>();

    public List<int> sneakRaidChls = new List<int>();

    public int mostAdv;

    public int leastAdv;

    public int mostEnemyPoint;

    public int mostEnemyPointDiff;

    public VS3Analysis()
    {
        for (int i = 0; i < myData.Length; i++)
        {
            myData[i] = new VS3Analysis.ChlForce();
        }
        for (int j = 0; j < oppData.Length; j++)
        {
            oppData[j] = new VS3Analysis.ChlForce();
        }
    }

    /// <summary>
    /// Both arrays need at least three channel lists, one for each ChlForce entry.
    /// </summary>
    public void Analysis(CibaLinkedList<VSUnitAI>[] myChlUnits, CibaLinkedList<VSUnitAI>[] oppChlUnits)
    {
        int i;
        for (i = 0; i < myData.Length; i++)
        {
            myData[i].Calc(myChlUnits[i], true);
        }
        for (int j = 0; j < oppData.Length; j++)
        {
            oppData[j].Calc(oppChlUnits[j], false);
        }
        for (int k = 0; k < adv.Length; k++)
        {
            // adv is (mine - enemy) / (mine + enemy), so 10 points against 30 gives -20/40 = -0.5.
            // Two empty channels get 0 instead of 0/0.
            if (myData[k].point == 0 && oppData[k].point == 0)
            {
                adv[k] = 0f;
            }
            else
            {
                adv[k] = myData[k].point - oppData[k].point;
                adv[k] /= myData[k].point + oppData[k].point;
            }
        }
        // The -1 sentinel lets the first channel win outright, and later channels must be strictly
        // better or worse, so ties keep the lower index.
        mostAdv = (leastAdv = -1);
        float mostAdvValue = 0f;
        float leastAdvValue = 0f;
        for (int l = 0; l < adv.Length; l++)
        {
            if (mostAdv == -1 || mostAdvValue < adv[l])
            {
                mostAdv = l;
                mostAdvValue = adv[l];
            }
            if (leastAdv == -1 || leastAdvValue > adv[l])
            {
                leastAdv = l;
                leastAdvValue = adv[l];
            }
        }
        // Comparisons start at 0, so mostEnemyPoint stays -1 when the enemy has no points.
        // mostEnemyPointDiff stays -1 unless the enemy outscores us on some channel.
        mostEnemyPoint = (mostEnemyPointDiff = -1);
        int mostEnemyPointValue = 0;
        int mostEnemyPointDiffValue = 0;
        for (int m = 0; m < myData.Length; m++)
        {
            if (oppData[m].point > mostEnemyPointValue)
            {
                mostEnemyPointValue = oppData[m].point;
                mostEnemyPoint = m;
            }
            if (oppData[m].point - myData[m].point > mostEnemyPointDiffValue)
            {
                mostEnemyPointDiffValue = oppData[m].point - myData[m].point;
                mostEnemyPointDiff = m;
            }
        }
        int chl = 0;
        riskChl.Clear();
        // The scan starts at a random channel and wraps round. With 4 points against 12, adv is
        // -0.5 and the lead is 8, so the channel is flagged once the enemy's average progress
        // passes 0.7.
        chl = UnityEngine.Random.Range(0, oppData.Length);
        for (i = 0; i < 3; i++)
        {
            if ((((oppData[chl].averageDisRate > 0.7f && adv[chl] <= -0.25f) && (oppData[chl].point - myData[chl].point) >= 4) && !riskChl.Contains(chl)))
            {
                riskChl.Add(chl);
            }
            chl = (chl + 1) % oppData.Length;
        }
        // The second pass uses the furthest single enemy unit past 0.85 and a stricter -0.333 bar.
        // Contains stops a channel from being listed twice.
        chl = UnityEngine.Random.Range(0, oppData.Length);
        for (i = 0; i < 3; i++)
        {
            if ((((oppData[chl].maxDisRate > 0.85f && adv[chl] <= -0.333f) && (oppData[chl].point - myData[chl].point) >= 4) && !riskChl.Contains(chl)))
            {
                riskChl.Add(chl);
            }
            chl = (chl + 1) % oppData.Length;
        }
        // The most disadvantaged channel comes first.
        riskChl.Sort(jim);
        sneakRaidChls.Clear();
        // Sneak raid channels are those with no counted enemy units. They stay unsorted, so the
        // random start only rotates their order.
        chl = UnityEngine.Random.Range(0, oppData.Length);
        for (int n = 0; n < oppData.Length; n++)
        {
            if (oppData[chl].count == 0)
            {
                sneakRaidChls.Add(chl);
            }
            chl = (chl + 1) % oppData.Length;
        }
    }

    public string ToText()
    {
        string str = string.Empty;
        str += "危险路:";
        for (int i = 0; i < riskChl.Count; i++)
        {
            str = str + riskChl[i].ToString() + ",";
        }
        return str + "\n";
    }

    /// <summary>
    /// Orders by ascending adv, returning -1 when x is lower and 1 otherwise.
    /// </summary>
    private int jim(int x, int y)
    {
        return (!(adv[x] < adv[y])) ? 1 : (-1);
    }
}
