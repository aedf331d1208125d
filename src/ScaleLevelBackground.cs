using UnityEngine;
/// <summary>
/// Will scale the level background up if the screen is 2:1
/// </summary>
public class ScaleLevelBackground : MonoBehaviour {
	
	/// <summary>
	/// Set in the inspector. When the screen is a 2:1 ratio, this object will move to the absolute
	/// edge of the screen.
	/// </summary>
	public Transform leftObject;
	/// <summary>
	/// Set in the inspector 'RightBackgroundObject'. When the screen is a 2:1 ratio, this object will move to the absolute
	/// edge of the screen.
	/// </summary>
	public Transform rightObject;
	/// <summary>
	/// Set in the inspector 'TopBackgroundObject'. When the screen is a 2:1 ratio, this object will scale 15% in
	/// the X direction.
	/// </summary>
	public Transform topObject;
	/// <summary>
	/// Set in the inspector 'BottomBackgroundObject'. When the screen is a 2:1 ratio, this object will scale 15% in
	/// the X direction.
	/// </summary>
	public Transform bottomObject;
	
	void Awake () {
		// Screens wider than about 1.62:1, e.g. 16:9 at 1.78, widen the frame.
		float screenRatio = Screen.width/(Screen.height*1.0f);
		
		if(screenRatio >1.62f){
			Vector3 pos = leftObject.position;
			// The side pieces go to fixed x positions of -16.18 and 16.18.
			pos.x = -16.18f;
			leftObject.position = pos;
			pos = rightObject.position;
			pos.x= 16.18f;
			rightObject.position = pos;
			Vector3 scale = leftObject.localScale;
			// Both side pieces get the left piece's x and z scale with y set to 1.7.
			scale.y = 1.7f;
			leftObject.localScale = scale;
			rightObject.localScale = scale;
			
			// The top and bottom pieces are stretched 15% on x and reset to 1 on y and z.
			scale = new Vector3(1.15f, 1f, 1f);
			topObject.localScale = scale;
			bottomObject.localScale = scale;
		} 
	}
}
