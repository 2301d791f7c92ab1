using UnityEngine;

/// <summary>
/// A team: its hero and the character seq in each slot (0 = empty).
/// </summary>
public class TData
{
    public int heroSeq;
    public int maxCnt;
    public int nowCnt;
    public int[] posList;

    public TData(int heroSeq, int maxCnt)
    {
        this.heroSeq = heroSeq;
        this.maxCnt = maxCnt;
        this.posList = new int[maxCnt];
        this.nowCnt = 0;
    }

    public void setPos(int pos, int cSeq)
    {
        posList[pos] = cSeq;
    }

    // Recounts the filled slots.
    public void setGetNowCnt()
    {
        nowCnt = 0;
        for (int i = 0; i < maxCnt; i++)
        {
            if (posList[i] != 0)
            {
                nowCnt++;
            }
        }
    }
}
