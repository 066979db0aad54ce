/*
 * Lays out a grid of square cells that fits the screen, draws its lines, and keeps per-cell flags
 * of what occupies each cell. SetCamera works out squareSize and the margins. BuildGrid and
 * OnDrawGizmos use them to draw lines, and PixelsToNumber and NumberToPixels use them to convert
 * between positions and cell numbers. Cells are numbered row by row from the bottom-left. Start
 * and ResetGrid run the same setup and copy the geometry into the controller and the static
 * Pathfinder. Update rebuilds the cell flags and highlights whenever refreshField is set, and
 * OnGUI paints the highlighted cells.
 */
using UnityEngine;

[System.Serializable]
public class Grid : MonoBehaviour
{
    public int squareCountHorizontal, squareCountVertical;
    /// <summary>
    /// Set to true only by OnDrawGizmos outside play mode. Update runs its fader countdown only
    /// while this is true.
    /// </summary>
    public bool cameraSetted = false;
   /// <summary>
   /// Frame counter for Update. It counts 0, 1, 2, and on the frame it finds 2 it resets to 0 and
   /// clears controller.fader, so the fader is cleared every third frame.
   /// </summary>
   private int fieldReseted = 0;
    public int topOffset;
    /// <summary>
    /// SetOffsets overwrites this with Screen.height / 64 and copies it into the left, right and
    /// bottom margins.
    /// </summary>
    public int offsets =16;
    public GameObject gridElementPrefab;
    [HideInInspector]
    public int leftOffset = 16, rightOffset = 16, bottomOffset = 16;
    public int squareSize;
    [HideInInspector]
    public int fieldHeight, fieldWidth;
    /// <summary>
    /// Per-cell flags indexed as row * squareCountHorizontal + column, with row 0 at the bottom.
    /// GatherFieldMaps reallocates all four arrays at the current grid size.
    /// </summary>
    public bool[] levelMap;
    public bool[] mushroomsMap;
    public bool[] highlightsMap;
    public string[] levelMapDescription;
    public Vector3 reservedCameraPosition;
    public Vector3 currentCameraPosition;
    public ControllerScript controller;
    /// <summary>
    /// Starts true, so the first Update builds the maps and highlights. RefreshField clears it, so
    /// each request causes exactly one rebuild.
    /// </summary>
    public bool refreshField = true;
    
    public void Start()
    {
        GameObject gameControllerObject = GameObject.Find("GameController");
        controller = gameControllerObject.GetComponent(typeof(ControllerScript)) as ControllerScript;
        controller.fader = true;

        // PermanentData.grid and controller.grid point at this grid before CheckEnemy runs. The
        // square counts are settled before SetCamera derives squareSize from them, and SetCamera
        // finishes before BuildGrid, GatherFieldMaps, Pathfinder.Start and PlaceDecor use the
        // layout.
        SetOffsets();
        PermanentData.grid = this;
        controller.grid = this;
        controller.CheckEnemy();

        // On a random level the stored dimensions replace the serialized ones. A stored zero
        // counts as unset and keeps the current value.
        if (controller.randomLevel == true)
        {
            if (PermanentData.squareCountHorizontal != 0)
                squareCountHorizontal = PermanentData.squareCountHorizontal;
            if (PermanentData.squareCountVertical != 0)
                squareCountVertical = PermanentData.squareCountVertical;
        }

        SetCamera();
        controller.squareSize = squareSize;
        controller.topOffset = topOffset;
        BuildGrid();
        GatherFieldMaps();
        Pathfinder.Start();
        PlaceDecor();
        SetCommanders();
    }

    /// <summary>
    /// Subtracts the left and bottom margins, then integer-divides by squareSize. Example:
    /// squareSize 40, leftOffset 20, bottomOffset 10, 8 columns, position (105, 95) gives column
    /// 85/40 = 2 and row 2, so cell 2*8+2 = 18. The result is a valid array index only for
    /// positions inside the field.
    /// </summary>
    public int PixelsToNumber(Vector3 position)
    {
        int left = (int) (position.x - leftOffset);
        int bottom = (int)(position.y - bottomOffset);
        int left_number = (int)Mathf.Floor(left/squareSize);
        int bottom_number = (int)Mathf.Floor(bottom/squareSize);
        return bottom_number * squareCountHorizontal + left_number;
    }
    
    /// <summary>
    /// Inverse of PixelsToNumber, returning the cell's centre with z = 0. Example with the same
    /// layout: cell 18 gives row 2 and column 2, so x = 80+20+20 = 120 and y = 80+10+20 = 110.
    /// </summary>
    public Vector3 NumberToPixels(int number)
    {
        Vector3 result = new Vector3();
        int left;
        int bottom;
        bottom = (int)Mathf.Floor(number / squareCountHorizontal);
        left = number - bottom * squareCountHorizontal;
        result.x = left * squareSize + leftOffset + squareSize/2;
        result.y = bottom * squareSize + bottomOffset + squareSize/2;
        return result;
    }
    
    /// <summary>
    /// Rebuilds the layout like Start, but it does not touch the fader, place decor, broadcast
    /// Commander or gather the maps. refreshField is left unchanged, so the maps stay as they are
    /// until FieldChanged runs.
    /// </summary>
    public void ResetGrid()
    {
        SetOffsets();
        PermanentData.grid = this;

        GameObject gameControllerObject = GameObject.Find("GameController");
        controller = gameControllerObject.GetComponent(typeof(ControllerScript)) as ControllerScript;
        controller.grid = this;
        controller.CheckEnemy();

        if (controller.randomLevel == true)
        {
            if (PermanentData.squareCountHorizontal != 0)
                squareCountHorizontal = PermanentData.squareCountHorizontal;
            if (PermanentData.squareCountVertical != 0)
                squareCountVertical = PermanentData.squareCountVertical;
        }
        SetCamera();
        controller.squareSize = squareSize;
        controller.topOffset = topOffset;
        BuildGrid();
        Pathfinder.Start();
    }

    public void Update()
    {
        if (cameraSetted == true)
        {
            if (fieldReseted == 2)
            {
                fieldReseted = 0;
                controller.fader = false;
            }
            else
            {
                fieldReseted++;
            }
        }
        RefreshField();
    }

    public void RefreshField()
    {
        if (refreshField == true)
        {
            refreshField = false;
            FieldChanged();
        }
    }

    public void SetCommanders() //here we set commanders among enemies
    {
        // BroadcastMessage calls the named method on this object and all of its children. By
        // default Unity logs an error if no component receives it.
        this.gameObject.BroadcastMessage("Commander");
    }

    public void SetSadCommanders()
    {
        this.gameObject.BroadcastMessage("SadCommander");
    }

    public void SetFunCommanders()
    {
        this.gameObject.BroadcastMessage("FunCommander");
    }

    /// <summary>
    /// Creates one decor object for every three cells, using integer division: for example 8x6 = 48
    /// cells gives 16 objects. Each one sits at a random point inset a quarter square from the
    /// field edges. They are parented to this grid so broadcasts reach them. This depends on
    /// fieldWidth and fieldHeight from SetCamera.
    /// </summary>
    public void PlaceDecor()
    {
        for (int i = 0; i < squareCountHorizontal * squareCountVertical/3; i++)
        {
            Vector3 decorPosition = new Vector3();
            int offset = squareSize / 4;
            decorPosition.x = Random.Range(0 + offset, fieldWidth - offset);
            decorPosition.x += leftOffset;
            decorPosition.y = Random.Range(0 + offset, fieldHeight - offset);
            decorPosition.y += bottomOffset;
            decorPosition.z = -1.4f;
            GameObject decorElement = (GameObject)Instantiate(controller.decorPrefab, decorPosition, Quaternion.identity);
            decorElement.transform.parent = this.transform;
        }
    }

    /// <summary>
    /// Margins scale with screen height: a 768-pixel screen gives a top margin of 64 and 12 on the
    /// other sides. SetCamera later recomputes left, right and bottom.
    /// </summary>
    public void SetOffsets()
    {
        topOffset = Screen.height / 12;
        offsets = Screen.height / 64;
        leftOffset = offsets;
        rightOffset = offsets;
        bottomOffset = offsets;
    }


    /// <summary>
    /// Centres this object on the field at z = 100, with the halved sizes truncated to whole
    /// numbers, and scales it to the field's width and height.
    /// </summary>
    public void SetFieldContainer()
    {
        transform.position = new Vector3(fieldWidth / 2, transform.position.y, transform.position.z);
        transform.position = new Vector3((int)this.transform.position.x + leftOffset, transform.position.y, transform.position.z);
        
        transform.position = new Vector3(transform.position.x, fieldHeight / 2, transform.position.z);
        transform.position = new Vector3(transform.position.x, (int)this.transform.position.y + bottomOffset, transform.position.z);
        
        transform.position = new Vector3(transform.position.x, transform.position.y, 100);

        transform.localScale = new Vector3(fieldWidth, transform.localScale.y, transform.localScale.z);

        transform.localScale = new Vector3(transform.localScale.x, fieldHeight, transform.localScale.z);
    }

    /// <summary>
    /// Example: on a 1024x768 screen with 10x8 squares, the margins start at 64 top and 12
    /// elsewhere. The room is 1000x692, so squareSize = min(692/8, 1000/10) = 86 and the field
    /// shrinks to 860x688. leftOffset becomes (1024-860)/2 = 82. Since 768 &lt;= 688+128,
    /// bottomOffset becomes 768-688-64 = 16.
    /// </summary>
    public void SetCamera()
    {
        Camera.main.transform.position = new Vector3(Screen.width/2, Camera.main.transform.position.y, Camera.main.transform.position.z);

        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Screen.height/2, Camera.main.transform.position.z);


        SetOffsets();
        fieldHeight = Screen.height - topOffset - bottomOffset;
        fieldWidth = Screen.width - leftOffset -rightOffset;

        int sh, sw;
        sh = fieldHeight / squareCountVertical;
        sw = fieldWidth / squareCountHorizontal;
        squareSize = (int) Mathf.Min(sh, sw);

        fieldHeight = squareCountVertical*squareSize;
        fieldWidth = squareCountHorizontal * squareSize;

        leftOffset = Screen.width - fieldWidth;
        leftOffset /= 2;
        rightOffset = leftOffset;

        // If a second top-sized margin won't fit, the top margin is kept and the bottom gets
        // whatever remains. Otherwise the field is centred vertically and the top margin is
        // recomputed.
        if (Screen.height <= fieldHeight + topOffset + topOffset)
        {
            bottomOffset = Screen.height - fieldHeight;
            bottomOffset -= topOffset;
        }
        else
        {
            topOffset = Screen.height - fieldHeight;
            topOffset /= 2;
            bottomOffset = topOffset;
        }

        // Runs only after all margins are final, so the container and Pathfinder see the same
        // geometry as this grid.
        SetFieldContainer();
        SetPathfinder();
    }

    public void KillContent()
    {
        this.gameObject.BroadcastMessage("Kill");
    }

    /// <summary>
    /// Pathfinder keeps its own static copy of the layout. SetCamera calls this every time it
    /// changes the geometry.
    /// </summary>
    public void SetPathfinder()
    {
        Pathfinder.topOffset = this.topOffset;
        Pathfinder.leftOffset = this.leftOffset;
        Pathfinder.bottomOffset = this.bottomOffset;
        Pathfinder.rightOffset = this.rightOffset;
        Pathfinder.squaresCountHorizontal = this.squareCountHorizontal;
        Pathfinder.squaresCountVertical = this.squareCountVertical;
        Pathfinder.squareSize = this.squareSize;
    }


    public void CallForAllFieldObjects(string messageName) //here we ask all objects that must be refreshed to do refresh their positions
    {
        this.gameObject.BroadcastMessage(messageName);
    }

    /// <summary>
    /// First destroys every object tagged grid_element, so repeated calls from ResetGrid don't
    /// stack lines. Then it places squareCountHorizontal+1 vertical and squareCountVertical+1
    /// horizontal lines, each centred on the field and stretched by adding the field size to the
    /// prefab's scale.
    /// </summary>
    public void BuildGrid()
    {
       GameObject[] destroyed_grid =  GameObject.FindGameObjectsWithTag("grid_element");
        for (int destroyable_element = 0; destroyable_element < destroyed_grid.Length; destroyable_element++)
        {
            Destroy(destroyed_grid[destroyable_element]);
        }

        for (int h = 0; h < squareCountHorizontal+1; h++)
        {
            int y = fieldHeight/2;
            y += bottomOffset;
            int x = h * squareSize;
            x += leftOffset;
            
            GameObject gridElement = (GameObject) Instantiate(gridElementPrefab, new Vector3(x, y, 0), Quaternion.identity);
            
            gridElement
                .transform.localScale = gridElement.transform.localScale + new Vector3(0, fieldHeight, 0);
        }

        for (int v = 0; v < squareCountVertical+1; v++)
        {
            int y = v * squareSize;
            y += bottomOffset;
            int x = fieldWidth/2;
            x += leftOffset;

            GameObject gridElement = (GameObject)Instantiate(gridElementPrefab, new Vector3(x, y, 0), Quaternion.identity);

            gridElement
                .transform.localScale = gridElement.transform.localScale + new Vector3(fieldWidth, 0, 0);
        }
    }

    public void OnDrawGizmos()
    {
        // In the editor outside play mode, computes the layout once from the current screen so the
        // gizmo lines match. In play mode it relies on values from Start.
        if (Application.isPlaying != true && cameraSetted != true)
        {
            SetCamera();
            cameraSetted = true;
        }

        //Draws cells of grid field
        int currentPosition = 0;
        //HORIZONTALLY

        for (int l = 0; l < squareCountVertical + 1; l++)
        {
            currentPosition = l * squareSize;
            Gizmos.DrawLine(new Vector3(leftOffset, bottomOffset + currentPosition, 0), new Vector3(leftOffset + fieldWidth, bottomOffset + currentPosition, 0));
        }
        //VERTICALLY
        currentPosition = 0;
        for (int l = 0; l < squareCountHorizontal + 1; l++)
        {

            currentPosition = l * squareSize;
            Gizmos.DrawLine(new Vector3(leftOffset + currentPosition, bottomOffset, 0), new Vector3(leftOffset + currentPosition, bottomOffset + fieldHeight, 0));
        }
    }

    /// <summary>
    /// GatherFieldMaps runs first because FillHighlightsMap reads its maps and needs the fresh,
    /// all-false highlightsMap it allocates.
    /// </summary>
    public void FieldChanged()
    {
        GatherFieldMaps();
        FillHighlightsMap();
    }

    /// <summary>
    /// Balls mark both mushroomsMap and levelMap, while walls and enemies mark only levelMap.
    /// Several objects in one cell simply set the same flag again.
    /// </summary>
    public void GatherFieldMaps()
    {
        levelMap = new bool[squareCountHorizontal*squareCountVertical];
        mushroomsMap = new bool[squareCountHorizontal * squareCountVertical];
        highlightsMap = new bool[squareCountHorizontal * squareCountVertical];
        levelMapDescription = new string[squareCountHorizontal * squareCountVertical];
        
        GameObject[] balls = GameObject.FindGameObjectsWithTag("ball");
        GameObject[] walls = GameObject.FindGameObjectsWithTag("wall");
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");

        for (int j = 0; j < balls.Length; j++)
        {
            mushroomsMap[PixelsToNumber(balls[j].transform.position)] = true;
            levelMap[PixelsToNumber(balls[j].transform.position)] = true;
        
        }

        for (int j = 0; j < walls.Length; j++)
        {
            levelMap[PixelsToNumber(walls[j].transform.position)] = true;
        }

        for (int j = 0; j < enemies.Length; j++)
        {
                levelMap[PixelsToNumber(enemies[j].transform.position)] = true;
        }
    }

    /// <summary>
    /// Highlights each mushroom cell and its free orthogonal neighbours, meaning those not set in
    /// levelMap. The modulo checks stop wrapping across the left and right columns, and the index
    /// checks stop moves past the bottom and top rows. Example with 8 columns: a mushroom at 9 with
    /// free neighbours highlights 9, 8, 10, 17 and 1.
    /// </summary>
    public void FillHighlightsMap()
    {
        for (int p = 0; p < levelMap.Length; p++)
        {
            // A cell already highlighted as a neighbour is free in levelMap, so it cannot hold a
            // mushroom, and skipping it loses nothing.
            if (!highlightsMap[p])
            { 
                highlightsMap[p] = mushroomsMap[p];
                if (mushroomsMap[p] == true)
                {
                    if ((p) % squareCountHorizontal != 0)
                        if (levelMap[p - 1] != true)
                            highlightsMap[p - 1] = true;

                    if ((p + 1) % squareCountHorizontal != 0)
                        if (levelMap[p + 1] != true)
                            highlightsMap[p + 1] = true;

                    if (p < levelMap.Length - squareCountHorizontal)
                        if (levelMap[p + squareCountHorizontal] != true)
                            highlightsMap[p + squareCountHorizontal] = true;

                    if (p >= squareCountHorizontal)
                        if (levelMap[p - squareCountHorizontal] != true)
                            highlightsMap[p - squareCountHorizontal] = true;
                } 
            }
        }
    }

    public void OnGUI()
    {
        // Paints only while the camera's sizeMultipler is 1 and the game isn't paused, and only
        // during Repaint events.
        if ((Camera.main.GetComponent(typeof(CameraAnimations)) as CameraAnimations).sizeMultipler == 1 && !controller.gamePaused)
        {
            int currentPosition = 0;

            // GUI y grows downward, so row 0 is drawn lowest. Example: 8 rows, squareSize 86,
            // topOffset 64 puts the first row at y = 8*86+64-86 = 666.
            for (int h = squareCountVertical; h > 0; h--)
            {
                for (int l = 0; l < squareCountHorizontal; l++)
                {
                    if (highlightsMap[currentPosition] && Event.current.type.Equals(EventType.Repaint))
                        Graphics.DrawTexture(new Rect(l * squareSize + leftOffset, h * squareSize + topOffset-squareSize, squareSize, squareSize), controller.highlightImage, controller.highlightMaterial);
                    currentPosition++;
                }
            }
        }
    }
    
}
