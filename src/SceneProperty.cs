/*
 * On Awake, indexes the children of paobajis into feidie_positions by their names. On high quality
 * it then loads two lightmaps and the light probes for scene number num from Resources, and
 * switches light off outside the Main scene.
 */
using UnityEngine;
using Privedex.Constant;

public class SceneProperty : MonoBehaviour {
	
	public Transform[] clay_pigeon_shoot_positions;
	public Transform[] shoot_position;
	
	public Transform[] feidie_positions;
	
	public Transform paobajis;//布局
	
	public Transform man;//用户位置
	
	public Transform cm;//怪物位置
	
	public GameObject feidie;
	
	public int num;
	
	public GameObject light;
	
	public void Awake(){
		feidie_positions=new Transform[paobajis.GetChildCount()];
		for(int i=0;i<paobajis.GetChildCount();i++){
			Transform ch=paobajis.GetChild(i);
			// Child names must be the integers 0 to childCount-1: other text makes int.Parse
			// throw, an out-of-range number throws, and duplicate names leave a slot null.
			feidie_positions[int.Parse(ch.name)]=ch;
		}
		
		if(!MyEnvironment.GetInstance().getHigh()){
			return;
		}
		
		LightmapData[] l=new LightmapData[2];
		l[0]=new LightmapData();
		// num 3 gives LightMapping/3/LightmapFar-0; the same texture fills both near and far.
		Texture2D t=Resources.Load("LightMapping/"+num+"/LightmapFar-0") as Texture2D;
		LightProbes p=Resources.Load("LightMapping/"+num+"/LightProbes") as LightProbes;
		l[0].lightmapNear=t;
		l[0].lightmapFar=t;
		l[1]=new LightmapData();
		t=Resources.Load("LightMapping/"+num+"/LightmapFar-1") as Texture2D;
		l[1].lightmapNear=t;
		l[1].lightmapFar=t;
		
		LightmapSettings.lightmaps=l;
		
		LightmapSettings.lightProbes=p;
		
		if(light!=null&&Application.loadedLevelName!="Main"){
			light.active=false;
		}
		
	}

}
