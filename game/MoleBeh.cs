/*
 * Runs one pop-up target carrying an item. ActivateMole shows it with a random sprite cell and a
 * random or forced item. Update slides it from its hidden coordinate toward its shown one and
 * counts its life. When life passes maxLife, Hide tweens it away, and DissapearByTime penalizes a
 * missed wanted item before Disappear resets it. Hit ends an activation early and reports whether
 * an id matches the item.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class MoleBeh : MonoBehaviour {
    public bool running;
    /// <summary>
    /// Seconds since the last ActivateMole, compared with maxLife in Update.
    /// </summary>
    private float life;
    public float maxLife = 5;
    /// <summary>
    /// Percent of maxLife removed on each activation.
    /// </summary>
    public int maxLifeDecreaseRate = 1;
    public float minLife = 0.5f;
    public float appSpeed = 10;
    public bool appearHorizontal;
    public int appDir = 1;
    /// <summary>
    /// Shown coordinate on the movement axis, recorded by Disappear after it recentres the object.
    /// </summary>
    private float wantedPos;
    private bool hittable = true;
    private int moleIdType;
    private GameObject wantedItem;
    private Vector3 initialPos;
    /// <summary>
    /// Hidden coordinate, set in Start to 12 below the starting X, or 10 below the starting Z.
    /// </summary>
    private float hidePos;
    /// <summary>
    /// Whether the current item matched the wanted id. A timeout with this set costs damage.
    /// </summary>
    private bool wasWanted;

    // Use this for initialization
    public virtual void Start () 
	{
        running = false;

        if (appearHorizontal)
            hidePos = transform.position.x - 12;
        else
            hidePos = transform.position.z - 10;

        // Must follow the hidePos assignment, because Disappear moves the object there and records
        // wantedPos.
        Disappear();

        // If several children are tagged WantedItem, the last one found is kept.
        foreach (Transform child in transform) {
            if (child.gameObject.tag == "WantedItem")
            {
                wantedItem = child.gameObject;
                initialPos = child.transform.position;
            }
        }
	}

    public virtual void Update()
    {
        if (running)
        {
            bool wasShown = life <= maxLife;
            life += Time.deltaTime;

            float newCoord;
            if (appearHorizontal)
                newCoord = transform.position.x;
            else
                newCoord = transform.position.z;

            // Steps toward wantedPos at appDir*appSpeed per second and snaps once it is reached or
            // passed. With a 12-unit gap and appSpeed 10, it arrives after about 1.2 s.
            if (newCoord < wantedPos)
                newCoord += appDir*appSpeed * Time.deltaTime;
            else
                newCoord = wantedPos;

            if (appearHorizontal)
            {
                transform.position = new Vector3(newCoord, transform.position.y, transform.position.z);
            } else{
                transform.position = new Vector3(transform.position.x, transform.position.y, newCoord);
            }

            // running stays true until DissapearByTime calls Disappear 0.1 s later, so Hide is
            // called only on the frame life passes maxLife.
            if (life >maxLife && wasShown){
                // Desechar
                Hide();
            }
        }
    }


    public virtual void ResetWanted()
    {
        wasWanted = false;
    }

    /// <summary>
    /// Shows the target and its item and restarts the life timer. It then picks both sprite cells
    /// and shortens maxLife, which already applies to this activation.
    /// </summary>
    public virtual void  ActivateMole (float posX, float posY, float posOffsY, int forceId, int actWantedID){
        ((MeshRenderer)GetComponent(typeof(MeshRenderer))).enabled = true;

        if (wantedItem)
        ((MeshRenderer)wantedItem.GetComponent(typeof(MeshRenderer))).enabled = true;

        running = true;
        life = 0;

        int randSprite = 0;

        // Integer Random.Range excludes the upper bound, so horizontal targets get cell 4 or 5 and
        // others get 0 to 3.
        if (appearHorizontal)
            randSprite = Random.Range(4,6);
        else
            randSprite = Random.Range(0,4);

        if (randSprite == 0)
        {
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).rowNumber = 0;
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).colNumber = 0;
        }
        else if (randSprite == 1)
        {
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).rowNumber = 0;
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).colNumber = 1;
        }
        else if (randSprite == 2)
        {
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).rowNumber = 1;
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).colNumber = 1;
        }
        else if (randSprite == 3)
        {
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).rowNumber = 1;
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).colNumber = 0;
        }
        else if (randSprite == 4)
        {
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).rowNumber = 0;
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).colNumber = 2;
        }
        else if (randSprite == 5)
        {
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).rowNumber = 1;
            ((AnimatedSprite)gameObject.GetComponent(typeof(AnimatedSprite))).colNumber = 2;
        }

        // Item ids run from 0 to 5. Any forceId of zero or more replaces the random pick, and Hit
        // later compares against it.
        int randItem = Random.Range(0, 6);
        if (forceId >= 0)
            randItem = forceId;

        // Recorded here so DissapearByTime can tell that a wanted item was missed.
        if (randItem == actWantedID)
            wasWanted = true;
        else
            wasWanted = false;

        if (randItem == 0)
        {
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).rowNumber = 0;
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).colNumber = 0;
        }
        else if (randItem == 1)
        {
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).rowNumber = 0;
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).colNumber = 1;
        }
        else if (randItem == 2)
        {
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).rowNumber = 0;
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).colNumber = 2;
        }
        else if (randItem == 3)
        {
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).rowNumber = 1;
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).colNumber = 0;
        }
        else if (randItem == 4)
        {
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).rowNumber = 1;
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).colNumber = 1;
        }
        else if (randItem == 5)
        {
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).rowNumber = 1;
            ((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).colNumber = 2;
        }

        moleIdType = randItem;

        // Example: maxLife 5 with rate 1 becomes 4.95, then 4.9005. The check runs before the cut,
        // so the last cut can leave maxLife slightly under minLife.
        if (maxLife > minLife){
            maxLife -= maxLife*maxLifeDecreaseRate/100;
        }
    }

	/// <summary>
	/// Ends the activation at once, skipping the Hide tween and the timeout penalty. Returns true
	/// only when moleId equals the item id chosen in ActivateMole.
	/// </summary>
	public virtual bool Hit(int moleId){
        bool isWanted = false;
        running = false;

		Disappear();

        Debug.Log("MOLE HIT");

		if (moleId == moleIdType){
				isWanted = true;
		}

		return isWanted;
    }


	// Move the item down, so it appear that it disappear
    public virtual void  Hide (){
        // Tweens the local coordinate on the movement axis to 10 over 0.1 s. The delayed reset
        // below uses the same 0.1 s, so it follows the slide.
        if (appearHorizontal)
            LeanTween.moveLocalX(gameObject, 10, 0.1f, new Hashtable());
        else
            LeanTween.moveLocalZ(gameObject, 10, 0.1f, new Hashtable());

        Invoke("DissapearByTime", 0.1f);
    }

    public virtual void DissapearByTime()
    {
        // A wanted item that times out deals 3 damage through ScorerManager and lowers Mission_1
        // difficulty by 1.
        if (wasWanted)
        {
            ((ScorerManager)FindObjectOfType(typeof(ScorerManager))).DoDamage(3);
            ((Mission_1)FindObjectOfType(typeof(Mission_1))).AddDifficulty(-1);
        }

        Disappear();
    }

	public virtual void Disappear(){
        ((MeshRenderer)GetComponent(typeof(MeshRenderer))).enabled = false;

        if (wantedItem)
            ((MeshRenderer)wantedItem.GetComponent(typeof(MeshRenderer))).enabled = false;

        // Recentres local X and Z first, so the world coordinate read next is the shown position
        // that Update moves toward.
        transform.localPosition = new Vector3(0, transform.localPosition.y, 0);

        if (appearHorizontal){
            wantedPos = transform.position.x;

            Vector3 position = transform.position;
            position.x = hidePos;
            transform.position = position;
        }
        else{
            wantedPos = transform.position.z;
			
            Vector3 position = transform.position;
            position.z = hidePos;
            transform.position = position;
        }

		// Also stops Update, so a hidden target neither moves nor ages until the next
		// ActivateMole.
		running = false;
    }

    public virtual bool isRunning()
    {
        return running;
    }
}
