/*
 * Turns this object's x and z position into whole grid coordinates and publishes them to
 * GRAVEYARDMASTER_2DARRAY.tilesorigin, with (0, 0) in Awake and afterwards only when the cell
 * changes.
 */
using UnityEngine;

[System.Serializable]
public class NEW_TILE_COUNTER : MonoBehaviour
{
    private float posX;
    private float posZ;
    private int posZint;

    private Vector2 gridcentre = new Vector2(0, 0);
    private Vector2 gridcentreName = new Vector2(0, 0);
    private Vector2 oldgridcentre = new Vector2(0, 0);

    private int calXint;
    private float calZfloat;
    private int calZint;
    public float posZfloat;

    public new void Awake()
    {
        GRAVEYARDMASTER_2DARRAY.tilesorigin = gridcentre;
    }

    public new void Update()
    {
        posX = transform.position.x;
        // Columns are 10 wide around multiples of 10 on both sides of 0: x of 14.9 gives column 1,
        // x of -7 gives column -1.
        calXint = Mathf.FloorToInt((posX + 5) / 10);
        gridcentre.x = calXint;
        posZ = transform.position.z;
        posZfloat = posZ;
        calZfloat = (posZfloat + 3.5f) / 7;
        // Rows are 7 deep around multiples of 7; the int cast truncates toward zero, so negative z
        // subtracts 1 first: z of -5 gives -1.21, cast to -1, while z of -2 gives -0.79, cast to
        // 0.
        if (!(transform.position.z <= 0))
            calZfloat = (posZfloat + 3.5f) / 7;
        else if (!(transform.position.z >= 0))
            calZfloat = ((posZfloat + 3.5f) / 7) - 1;
        gridcentre.y = calZfloat;
        calZint = (int)calZfloat;
        gridcentre.y = calZint;
        if (gridcentre != oldgridcentre)
        {
            GRAVEYARDMASTER_2DARRAY.tilesorigin = gridcentre;
            oldgridcentre = gridcentre;
        }
    }

    public new void Main()
    {
    }
}
