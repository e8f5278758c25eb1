/*
 * Keeps the last 180 positions passed to SavePosition, newest first, and derives a direction from
 * them.
 */
using UnityEngine;

public class VectorSaver : MonoBehaviour
{
    private int saveFrame = 0;
    private const int SAVE_MAX_FRAME = 180;
    private Vector3[] positionList = new Vector3[SAVE_MAX_FRAME];
    // Start is called before the first frame update
    void Start()
    {
        InitVectorList();
    }

    public void SavePosition(Vector3 vector) {
        //pop
        for (int i = SAVE_MAX_FRAME - 2; i >= 0; i--) 
        {
            // Shifts every entry back one slot, dropping the oldest at index 179, to free index 0.
            positionList[i + 1] = positionList[i];
        }

        //add
        positionList[0] = vector;
        saveFrame++;

        // saveFrame counts filled slots and stops at 180.
        if (saveFrame > SAVE_MAX_FRAME) 
        {
            saveFrame = SAVE_MAX_FRAME;
        }
    }

    public void InitVectorList() 
    {
        for (int i = 0; i < SAVE_MAX_FRAME; i++)
        {
            positionList[i] = new Vector3(0,0,0);
        }
        saveFrame = 0;
    }

    public Vector3[] GetVectorList() 
    {
        // Returns the live array, so callers see later saves.
        return positionList;
    }

    public Vector3 GetDirection() 
    {
        // Newest minus oldest saved position: after three saves saveFrame is 3, so index 2 is
        // taken from index 0.
        return positionList[0] - positionList[saveFrame > 0 ? saveFrame - 1 : 0];
    }

}
