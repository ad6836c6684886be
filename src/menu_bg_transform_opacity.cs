/*
 * Cross-fades three textured objects by changing their material alpha according to a value from 0
 * to 1. Each frame, Update turns theme_origin's distance from the x = 0 plane into that value and
 * passes it to sliderOnChangeWithVal, which also shows the alphas and the value in labels.
 */
using UnityEngine;

public class menu_bg_transform_opacity : MonoBehaviour {

	public UISlider slider;
	public GameObject tex;
	public GameObject tex2;
	public GameObject tex3;
	public UILabel label;
	float alpha_tex = 1;
	float alpha_tex2 ;
	float alpha_tex3 ;
	public UILabel t1;
	public UILabel t2;
	public UILabel t3;
	public GameObject theme_origin;

	float startDistance;
	float currentDistance;
	// Use this for initialization
	public void sliderOnChange() {
		
	}
	public void sliderOnChangeWithVal(float yuzde) {
		t1.text = tex.renderer.material.color.a.ToString();
		t2.text = tex2.renderer.material.color.a.ToString();
		t3.text = tex3.renderer.material.color.a.ToString();
		// Below 0.33, tex fades out as tex2 fades in; for example, 0.2 gives tex an alpha of 0.34
		// and tex2 an alpha of 0.66. Values at or below 0, exactly 0.33, or at or above 0.66
		// change no alpha.
		if(yuzde > 0 && yuzde < 0.33)
		{
			SetAlpha( tex.renderer.material,(1-yuzde*3.3f));
			SetAlpha( tex2.renderer.material,yuzde*3.3f);
		}
		if(yuzde > 0.33 && yuzde < 0.66)
		{
			SetAlpha( tex2.renderer.material,(2-yuzde*3.003003f));
			SetAlpha( tex3.renderer.material,(yuzde*3.003003f-1));
		}
		label.text = yuzde.ToString();
		
	}
	
	void Start () {
		startDistance = Vector3.Distance(theme_origin.transform.position, 
		                                 new Vector3(0,theme_origin.transform.position.y, theme_origin.transform.position.z));
		print("startDistance:"+ startDistance);
	}
	// Update is called once per frame
	void Update () {
		// This distance equals the absolute x of theme_origin, so x = 1.5 gives 0.5 after the
		// division by 3.
		currentDistance = Vector3.Distance(theme_origin.transform.position, 
		                                   new Vector3(0,theme_origin.transform.position.y, theme_origin.transform.position.z));
		
		print("currentDistance:" + currentDistance.ToString());
		
		float localVal =  currentDistance/3;
		sliderOnChangeWithVal(localVal);
	}
	public void SetAlpha( Material material, float alpha)
	{
		Color color= material.color;
		color.a=alpha;
		material.color  = color;

	}
	public void degisti()
	{
		print("degisti bu");
	}
	
}
