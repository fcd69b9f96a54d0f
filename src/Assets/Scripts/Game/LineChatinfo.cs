/*
 * Holds a titled series in a fixed buffer of 30 points, and count marks how many leading entries
 * are in use.
 */
using UnityEngine;

public class LineChatinfo : CellDataInfo
    {
        public string title;
        public int count;
        public Vector2[] vec = new Vector2[30];
        public LineChatinfo()
        {
        }

    /// <summary>
    /// Copies only the first count points. When count is 0 it returns a single zero point, so
    /// callers always receive a non-empty array, but the method still returns 0. A count above 30
    /// throws IndexOutOfRangeException.
    /// </summary>
    public int GetDataArr(out Vector2[] vecArr)
    {
        if (count==0)
        {
            vecArr = new Vector2[1];
            vecArr[0] = Vector2.zero;
        }
        else
        {
            vecArr = new Vector2[count];
            for (int i = 0; i < count; i++)
            {
                vecArr[i] = vec[i];
            }

        }


        return count;
    }
}
