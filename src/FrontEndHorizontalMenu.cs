/*
 * Horizontally scrolling menu strip: a touch drags a model along x, and on release the model eases
 * until the item nearest this object's x sits at the snap point. The release also sends
 * OnButtonPressed to the parent when it lands on an item. Start sizes a trigger collider, measures
 * the model, re-centres its children and places the model. BeginTouch records the origin that
 * UpdateTouch measures the drag from, and EndTouch clears the dragging flag that pauses Update's
 * easing, so the three calls must come in that order.
 */
using UnityEngine;

public class FrontEndHorizontalMenu : MonoBehaviour
{
	public GameObject       m_scrollableModel;
	public GameObject[]     m_menuItems;
	public GameObject[]     m_menuLocks;
	
	private bool            m_dragging      = false;
	private int             m_currentMenuItem  = 0;
	private float           m_snapToPositionX      = 0;
	
	private Vector3         m_beginPoint    = Vector3.zero;
	private Vector3         m_modelOrigin   = Vector3.zero;
	private Vector3         m_snapToPoint   = Vector3.zero;
    private Vector3         m_limitMin      = Vector3.zero;
    private Vector3         m_limitMax      = Vector3.zero;
    private Vector3         m_meshExtents   = Vector3.zero;

    void Start()
    {
        if (GetComponent<Collider>() == null) { gameObject.AddComponent(typeof(BoxCollider)); UpdateCollider(); }
        
        // The panel's x range is its position plus or minus half its world scale; for example, x 0
        // and scale 10 give limits of -5 and 5 for drag clamping.
        m_limitMin   = transform.position - transform.lossyScale * 0.5f;
        m_limitMax   = transform.position + transform.lossyScale * 0.5f;
        
        Bounds totalMeshBound = new Bounds();
        MeshFilter[] meshFilters = m_scrollableModel.GetComponentsInChildren<MeshFilter>();
        
        foreach (MeshFilter mf in meshFilters)
        {
            // An empty Bounds has zero size, so the first mesh replaces it instead of being merged
            // with the origin, and later meshes are encapsulated. The same test is used again
            // after the size is reset below.
            if (totalMeshBound.size == Vector3.zero) { totalMeshBound = mf.mesh.bounds; }
            else { totalMeshBound.Encapsulate(mf.mesh.bounds); }
        }
        
        // Mesh bounds are local, so the combined extents are scaled by the model's world scale;
        // Abs keeps them positive under mirrored scale.
        m_meshExtents.x = Mathf.Abs(totalMeshBound.extents.x * m_scrollableModel.transform.lossyScale.x);
        m_meshExtents.y = Mathf.Abs(totalMeshBound.extents.y * m_scrollableModel.transform.lossyScale.y);
        m_meshExtents.z = Mathf.Abs(totalMeshBound.extents.z * m_scrollableModel.transform.lossyScale.z);
        
        totalMeshBound.size = Vector3.zero;

        
        foreach (MeshFilter mf in meshFilters)
        {
            if (totalMeshBound.size == Vector3.zero) { totalMeshBound = mf.GetComponent<Renderer>().bounds; }
            else { totalMeshBound.Encapsulate(mf.GetComponent<Renderer>().bounds); }
        }
        
        // Renderer bounds are in world space. Shifting every child by this offset centres the
        // geometry on the model's pivot in x and on this object in z, and leaves y as it was.
        Vector3 offSet      = m_scrollableModel.transform.position - totalMeshBound.center; offSet.y = 0;
        offSet.z            = transform.position.z - totalMeshBound.center.z;
        
        for (int i = 0, n = m_scrollableModel.transform.childCount; i < n; ++i)
        {
            m_scrollableModel.transform.GetChild(i).position = m_scrollableModel.transform.GetChild(i).position + offSet;
        }

        m_snapToPositionX = m_menuItems[m_currentMenuItem].transform.position.x;
        Vector3 scrollablePosition     = m_scrollableModel.transform.position;
        scrollablePosition.x = m_snapToPositionX;
        m_scrollableModel.transform.position = scrollablePosition;

        // SnapPoint is optional; without it, items snap to this object's position.
        Transform snapPoint = transform.FindChild("SnapPoint");
        m_snapToPoint = snapPoint ? snapPoint.position : transform.position;
    }

    private void UpdateCollider()
    {
        if (!(GetComponent<Collider>() is BoxCollider))
        {
            return;
        }
        
        BoxCollider boxCollider = (BoxCollider)GetComponent<Collider>();
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        if (mesh)
        {
            boxCollider.size    = mesh.bounds.extents * 2;
            boxCollider.center  = mesh.bounds.center;
        }
        boxCollider.isTrigger = true;
    }

    void Update()
    {
        if (!m_dragging)
        {
			Vector3 pos = m_scrollableModel.transform.position;
            // Eases a fixed share of the remaining gap each frame; for example, 10 × 0.016 s gives
            // about 16% per frame at 60 fps.
            pos.x = Mathf.Lerp(pos.x, m_snapToPositionX, 10.0f * Time.deltaTime);
			m_scrollableModel.transform.position = pos;
        }
    }
    
    public void BeginTouch(Vector3 pos)
    {
        m_dragging      = true;
        m_beginPoint    = pos;
        m_modelOrigin   = m_scrollableModel.transform.position;
    }
    
    public void UpdateTouch(Vector3 pos)
    {
        if (m_dragging)
        {
            Vector3 offSet  = Vector3.zero;
            offSet.x        = pos.x - m_beginPoint.x;
            m_scrollableModel.transform.position = m_modelOrigin + offSet;
            
            Vector3 modelMin = m_scrollableModel.transform.position - m_meshExtents;
            Vector3 modelMax = m_scrollableModel.transform.position + m_meshExtents;
            
            Vector3 nudge = Vector3.zero;
            // Keeps the model covering the panel: if its left edge passes right of the left limit
            // it is pushed back onto it, and otherwise, if its right edge falls short of the right
            // limit, it is pushed out to meet it.
            if (modelMin.x > m_limitMin.x) { nudge.x = (m_limitMin.x - modelMin.x) ; }
            else if (modelMax.x < m_limitMax.x) { nudge.x = (m_limitMax.x - modelMax.x) ; }
            
            m_scrollableModel.transform.position =  m_scrollableModel.transform.position + nudge;
        }
    }
    
    public void EndTouch(Vector3 pos)
    {
        m_dragging = false;
        
        m_currentMenuItem = GetNearestMenuItem(m_scrollableModel.transform.position.x);
        // The target keeps the model's offset from the chosen item; for example, a model at 5, an
        // item at 3 and a snap point at 0 give 2, which carries the item to x 0.
        m_snapToPositionX = m_snapToPoint.x + (m_scrollableModel.transform.position.x - m_menuItems[m_currentMenuItem].transform.position.x);

        foreach (GameObject item in m_menuItems)
        {
            MeshFilter mf = item.GetComponent<MeshFilter>();
            
            if (mf)
            {
                Vector3 meshHalfExtent;
                
                meshHalfExtent.x = mf.mesh.bounds.extents.x * item.transform.lossyScale.x;
                meshHalfExtent.y = mf.mesh.bounds.extents.y * item.transform.lossyScale.y;
                meshHalfExtent.z = mf.mesh.bounds.extents.z * item.transform.lossyScale.z;

                Vector3 meshMin = item.transform.position - meshHalfExtent;
                Vector3 meshMax = item.transform.position + meshHalfExtent;
                
                // The hit test uses only x and z, against the item's scaled mesh extents around
                // its position. Every overlapping item sends its name, and SendMessage raises no
                // error when the parent has no receiver.
                if (pos.x >= meshMin.x && pos.x <= meshMax.x &&
                    pos.z >= meshMin.z && pos.z <= meshMax.z)
                {
                    transform.parent.gameObject.SendMessage("OnButtonPressed", item.name, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public void OnEnable()
    {
        GameObjectUtils.EnableRecursive(m_scrollableModel.transform, true);
    }

    public void OnDisable()
    {
        if (m_scrollableModel)
        {
            GameObjectUtils.EnableRecursive(m_scrollableModel.transform, false);
        }
    }
    
    private int GetNearestMenuItem(float posX)
    {
        // Ranks items by their x distance from this object's own x and returns -1 when the array
        // is empty.
        int best = -1;
        float minDistance = 99999.9f;
        for (int i = 0; i < m_menuItems.Length; ++i)
        {
            float distance = Mathf.Abs(m_menuItems[i].transform.position.x - transform.position.x);
            if (distance < minDistance)
            {
                best = i;
                minDistance = distance;
            }
        }
        return best;
    }
    
    public string GetSelectedItem()
    {
        return m_menuItems[m_currentMenuItem].name;
    }

    public void EnableLock(int index, bool enable)
    {
        GameObjectUtils.SetActiveRecursively(m_menuLocks[index], enable);
    }
}
