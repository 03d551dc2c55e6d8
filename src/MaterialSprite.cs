/*
 * Shows one cell of a grid sprite sheet on a material by setting the main texture's scale and
 * offset, with optional horizontal mirroring and a color override.
 */
using UnityEngine;

public class MaterialSprite 
{
	private int width_unit;
	private int height_unit;
	private Material material;
	private Texture te;
	
	private Vector2 voffset;
	private Vector2 vscale;
	private int col;
	private int row;
	private int frame;
	private bool mirror;
	private Color oldcolor;
	
	public MaterialSprite(Material ma,int col,int row){
		material=ma;
		this.col=col;
		this.row=row;
		voffset=new Vector2();
		vscale=new Vector2();
		te=material.GetTexture("_MainTex");
		width_unit=te.width/col;
		height_unit=te.height/row;
		
		vscale.x=1.0f/col;
		vscale.y=1.0f/row;
		
		material.SetTextureScale("_MainTex",vscale);
		setFrame(0);
		oldcolor=material.color;
	}

	public void setColor(float a,float r,float g,float b){
		Color ca=new Color();
		ca.a=a;
		ca.r=r;
		ca.g=g;
		ca.b=b;
		material.SetColor("_Color", ca);
	}
	
	public void setDefaultColor(){
		material.SetColor("_Color", oldcolor);
	}
	
	public void setMirror(bool mirror){
		this.mirror=mirror;
		if(mirror){
			vscale.x=-Mathf.Abs(vscale.x);
		}else{
			vscale.x=Mathf.Abs(vscale.x);
		}
		material.SetTextureScale("_MainTex",vscale);
		// Reapplied because the offset depends on the sign of the scale.
		setFrame(frame);
	}
	
	public void setFrame(int index){
		frame=index;
		int c=index%col;
		int r=index/col;
		voffset.x=c*vscale.x;
		if(mirror){
			// With a negative x scale the cell is sampled right to left. With 4 columns, frame 1
			// gives offset -0.5 and scale -0.25, covering u from -0.5 to -0.75, which wraps to
			// column 1 reversed.
			voffset.x=(voffset.x+vscale.x+1)*-1;
		}
		// Rows count from the top while texture v counts from the bottom; with 2 rows, row 0 gives
		// offset 0.5.
		voffset.y=1-(r+1)*vscale.y;
		material.SetTextureOffset("_MainTex",voffset);
	}
	
	public int getFrame(){
		return frame;
	}
}
