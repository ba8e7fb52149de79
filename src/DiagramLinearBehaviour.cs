/*
 * Builds a 2D line chart in a Unity scene from (x,y) values, laid out inside a box set in the
 * inspector. OnDrawGizmos previews the box, axes, unit-label spots and evenly spaced grid lines.
 * Build creates one "Root Diagram" child holding the axis sprites, unit labels, point sprites and
 * labels, grid lines and connecting line. Points come from SetPoints or, when none are set, are
 * cloned from defaultPoint for each entry of pointsValues. Build maps the value range onto the
 * plot area and stores each point's localPosition, which the grid and connecting lines read
 * afterward. Build returns at once while a root exists, so DestroyAll must run before a rebuild,
 * and DestroyAll also clears the points so the next Build re-clones them from pointsValues.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Lets the component run in the editor; DestroyAll removes the built hierarchy with
/// DestroyImmediate, which also works outside play mode.
/// </summary>
[ExecuteInEditMode]
[Serializable]
public class DiagramLinearBehaviour :MonoBehaviour {

	/// <summary>
	/// Where AddTextMesh places a label. UP, DOWN, LEFT and RIGHT put it on the matching edge of
	/// the parent's renderer and set the anchor; FIXED keeps the position given by the caller.
	/// </summary>
	public enum PositionText{
		UP,
		DOWN,
		LEFT,
		RIGHT,
		FIXED
	}
	/// <summary>
	/// CONTINUOS_LINE stretches one sprite between the two ends; DOTTED_LINE places separate dot
	/// sprites along the path, spaced by the line's density.
	/// </summary>
	public enum TypeLine{
		CONTINUOS_LINE,
		DOTTED_LINE
	}


	/// <summary>
	/// Settings for one plotted point. Clone is a shallow MemberwiseClone, so copies of
	/// defaultPoint share references such as collection and font, while vectors and colors are
	/// copied as values.
	/// </summary>
	[Serializable] public class Point : ICloneable {
		public Vector2 valueXY;
		/// <summary>
		/// Written by Build: the point's position relative to root, read later by per-point grid
		/// lines and the connecting line.
		/// </summary>
		public Vector3 localPosition;


		/// <summary>
		/// When the label is built, these fields give prefix + X + separator + Y + suffix, and the
		/// separator is used only when both values are shown.
		/// </summary>
		public bool enableTextLabel;

		public string prefixText;
		public string suffixText;
		public bool addValueXToText;
		public bool addValueYToText;
		public string separatorText;
		public PositionText positionLabel;

		/// <summary>
		/// Becomes the label's local position at z -7, but only FIXED keeps it; the other
		/// PositionText values overwrite it in AddTextMesh.
		/// </summary>
		public Vector2 localPositionLabel;

		public bool enableSprite;
		
		public tk2dSpriteCollectionData collection;
		public int spriteId;
		public Vector3 scaleSprite ;
		public Color colorSprite;
		
		/// <summary>
		/// With horizontalLines.lineOnlyOnPoint, enableLinesOnY draws a horizontal line through
		/// this point; with verticalLines.lineOnlyOnPoint, enableLinesOnX draws a vertical one.
		/// </summary>
		public bool enableLinesOnY;
		public bool enableLinesOnX;
		
		public tk2dFontData font;
		public float eulerAngleRotation;
		public Vector3 scaleFont= Vector3.one;
		public Color colorFont=Color.white;
		public TextAnchor anchor= TextAnchor.MiddleCenter;


		public object Clone ()
		{
			return this.MemberwiseClone();
		}
	
	}

	/// <summary>
	/// Sprite settings shared by the axes, the grid lines and the connecting line;
	/// DrawContinuosLine or DrawDottedLine reads them depending on typeLine.
	/// </summary>
	[Serializable] public class LineDiagram {
		public TypeLine typeLine ;
		/// <summary>
		/// Dots per unit of path length for dotted lines: a path of length L gets
		/// floor(L*density)+1 dots.
		/// </summary>
		public float density;
		
		//** sprite a x ele debe ser true para que sea slice
		public bool useSlicedSprite=false;
		/// <summary>
		/// Used only by the sliced-sprite branch of DrawContinuosLine, which keeps dimensions.y and
		/// recomputes the width so the line reaches the requested length.
		/// </summary>
		public Vector2 dimensions;
		public float borderTop;
		public float borderBottom;
		public float borderLeft;
		public float borderRight;
		
		public bool enableSprite;
		public tk2dSpriteCollectionData collection;
		public int spriteId;
		public Vector3 scaleSprite;
		public Color colorSprite;
		
		//***  la posicion del axis, por defecto es la posicion del local diagram
		/// <summary>
		/// The axis offset left or bottom.
		/// </summary>
		public float offsetLeftOrBottom=0f;
		/// <summary>
		/// Each offset shortens the axis at one end, and the axis is centred between them, both in
		/// the gizmo and in Build.
		/// </summary>
		public float offsetRightOrUp=0f;
	}


	/// <summary>
	/// Grid-line settings. Either number lines spaced evenly between the fractions
	/// relativeInitialOffset and relativeFinalOffset of the plot length, or, with lineOnlyOnPoint,
	/// one line per flagged point. Example: plot length 100, offsets 0.1 and 0.1, number 5 gives
	/// spacing 80/4 = 20 and lines at 10, 30, 50, 70 and 90.
	/// </summary>
	[Serializable] public class InternalLine {
		
		public bool enableLine;
		public bool lineOnlyOnPoint;
		public int number=0;
		public bool equalDistance=false;
		
		public float relativeInitialOffset=0;
		public float relativeFinalOffset=0;
		public float[] relativePosition;
		
		
		public bool enableLabel;
		public tk2dFontData font;
		public float eulerAngleRotation;
		public Vector3 scaleFont= Vector3.one;
		public Color colorFont=Color.white;
		public TextAnchor anchor= TextAnchor.MiddleCenter;
		
		public LineDiagram lineType = new LineDiagram();
	}

	/// <summary>
	/// A unit caption placed at relativePosition times boxSize, measured from the box's lower-left
	/// corner.
	/// </summary>
	[Serializable] public class LabelMesaureUnit  {
		public bool enableLabelMesaureUnit;
		public Vector2 relativePosition;
		public string textLabelMesaureUnit;
		
		public tk2dFontData font;
		public TextAnchor anchor;
		public Vector3 scaleFont;
		public Color colorFont;
		public float eulerAngleRotation;
	}

	//** que servira para dibujar todo
	public Vector3 boxSize;
	/// <summary>
	/// The box centre is in world space. Build puts root at the box's lower-left corner, so every
	/// built position is an offset from that corner.
	/// </summary>
	public Vector3 boxCenter;
	/// <summary>
	/// Margins left for text: the X axis sits at this height, and the Y axis at x =
	/// spaceLeftForText. The plot area is the rest of the box.
	/// </summary>
	public float spaceBottomForText;
	public float spaceLeftForText;
	
	public bool enableDefaultPoint;
	/// <summary>
	/// Template cloned for each entry of pointsValues. Its enableTextLabel also gates
	/// enableLabelOnlyMaxAndMin.
	/// </summary>
	public Point defaultPoint = new Point();
	
	public LineDiagram lineDiagram =new LineDiagram();
	
	//** axis create a new suboject childs of linear diagram
	public bool enableSpriteAxisX;
	public LineDiagram axisX =new LineDiagram();
	
	public bool enableSpriteAxisY;
	public LineDiagram axisY =new LineDiagram();
	
	public LabelMesaureUnit labelMesaureUnitY=new LabelMesaureUnit() ;
	public LabelMesaureUnit labelMesaureUnitX=new LabelMesaureUnit() ;
	
	public InternalLine verticalLines=new InternalLine() ;
	public InternalLine horizontalLines=new InternalLine() ;
	
	
	/// <summary>
	/// Data used only when no Point array has been set, or when the set array is empty.
	/// </summary>
	public Vector2[] pointsValues;
	
	public float minYValueFix;
	public float maxYValueFix;
	/// <summary>
	/// The fixed limits can only widen the Y range: maxYValueFix is used only above the data
	/// maximum, and minYValueFix only below the data minimum.
	/// </summary>
	public bool useMinMaxFix;
	/// <summary>
	/// Fractions of the plot width or height kept empty at each end. Example: plot height 200,
	/// initial 0.1, final 0.05 places points from 20 to 190 above spaceBottomForText.
	/// </summary>
	public float relativeInitialOffsetPointX;
	public float relativeFinalOffsetPointX;
	public float relativeInitialOffsetPointY;
	public float relativeFinalOffsetPointY;
	
	/// <summary>
	/// Spaces points evenly by array index instead of by their X values.
	/// </summary>
	public bool equalDistanceFromPoints = false;
	
	
	public int pointsNumber;
	
	
	/// <summary>
	/// Shows labels only on the highest and lowest Y points; takes effect only when
	/// defaultPoint.enableTextLabel is set.
	/// </summary>
	public bool enableLabelOnlyMaxAndMin;
	
	//** que servira para dibujar todo
	private Point[] allPoints;
	
	
	
	/// <summary>
	/// Outputs of Build. The ValueCalculated fields hold the Y range used for mapping. The
	/// WorldPosition fields hold the world Y of the first and last evenly spaced horizontal grid
	/// lines, and are written only when those lines are built.
	/// </summary>
	public float maxYWorldPosition;	
	public float maxYValueCalculated;	
	public float minYWorldPosition;
	public float minYValueCalculated;
	
	
	/// <summary>
	/// Parent of everything Build creates; non-null means a build exists, and Build will not run
	/// again until DestroyAll clears it.
	/// </summary>
	private GameObject root;
	
	/// <summary>
	/// Previews the layout Build uses: the box in red, the axes in green, unit-label spots as
	/// spheres of radius 10, and the evenly spaced grid lines in cyan. Per-point grid lines are not
	/// previewed.
	/// </summary>
	void OnDrawGizmos (){
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(boxCenter, boxSize);
		
		
		
		Gizmos.color=Color.green;
		// Both ends sit spaceBottomForText above the box bottom. The second end starts from
		// boxCenter+boxSize/2 moved down by boxSize.y, which is the bottom-right corner.
		Gizmos.DrawLine(boxCenter-boxSize/2+ Vector3.up*spaceBottomForText + Vector3.right *axisX.offsetLeftOrBottom, boxCenter+boxSize/2+Vector3.down* boxSize.y+Vector3.up*spaceBottomForText - Vector3.right*axisX.offsetRightOrUp);
		// Same construction for the Y axis: the second end starts at the top-left corner, and both
		// ends sit spaceLeftForText to the right of the box's left side.
		Gizmos.DrawLine(boxCenter-boxSize/2+ Vector3.right*spaceLeftForText + Vector3.up *axisY.offsetLeftOrBottom, boxCenter+boxSize/2+Vector3.left* boxSize.x+Vector3.right*spaceLeftForText - Vector3.up*axisY.offsetRightOrUp);
		
		if(labelMesaureUnitY.enableLabelMesaureUnit)
			Gizmos.DrawWireSphere( boxCenter-boxSize/2+Vector3.up* (labelMesaureUnitY.relativePosition.y * boxSize.y) + Vector3.right* ( labelMesaureUnitY.relativePosition.x * boxSize.x), 10);
		
		if(labelMesaureUnitX.enableLabelMesaureUnit)
			Gizmos.DrawWireSphere( boxCenter-boxSize/2+Vector3.up*(labelMesaureUnitX.relativePosition.y * boxSize.y)+Vector3.right*(labelMesaureUnitX.relativePosition.x * boxSize.x), 10);
		
		Gizmos.color=Color.cyan;
		if(verticalLines.enableLine){
			if(!verticalLines.lineOnlyOnPoint){
				float lengthLine=boxSize.x-spaceLeftForText;
				Vector3 first= boxCenter-boxSize/2+Vector3.right* (spaceLeftForText+lengthLine* verticalLines.relativeInitialOffset) + Vector3.up*spaceBottomForText;
				Vector3 second=boxCenter-boxSize/2+Vector3.right* (spaceLeftForText+lengthLine* verticalLines.relativeInitialOffset) + Vector3.up*boxSize.y;
				// Gap between lines, using the same formula as Build so the preview matches the
				// built grid.
				float distance= (lengthLine- lengthLine*verticalLines.relativeInitialOffset- lengthLine*verticalLines.relativeFinalOffset) / (verticalLines.number-1);
				for(int i=0; i< verticalLines.number;i ++){
					Gizmos.DrawLine(first, second);
					first.x+=distance;
					second.x+=distance;
				}
			}
		}
		
		if(horizontalLines.enableLine){
			if(!horizontalLines.lineOnlyOnPoint){
				float lengthLine=boxSize.y-spaceBottomForText;
				Vector3 first= boxCenter-boxSize/2+Vector3.up* (spaceBottomForText+lengthLine* horizontalLines.relativeInitialOffset) + Vector3.right*spaceLeftForText;
				Vector3 second=boxCenter-boxSize/2+Vector3.up* (spaceBottomForText+lengthLine* horizontalLines.relativeInitialOffset) + Vector3.right*boxSize.x;
				float distance= (lengthLine- lengthLine*horizontalLines.relativeInitialOffset- lengthLine*horizontalLines.relativeFinalOffset) / (horizontalLines.number-1);
				for(int i=0; i< horizontalLines.number;i ++){
					Gizmos.DrawLine(first, second);
					first.y+=distance;
					second.y+=distance;
				}
			}
		}
		
		
	}
	

	/// <summary>
	/// Stores the array by reference. Build writes localPosition, and may change enableTextLabel
	/// and positionLabel, directly on these objects. Call it before Build, and again after
	/// DestroyAll, which clears it.
	/// </summary>
	public void SetPoints(Point[] points){
		this.allPoints=points;
	}
	public void SetPointsValues(Vector2[] pointsValues){
		this.pointsValues=pointsValues;
	}
	/// <summary>
	/// Creates the whole chart once. Order matters: points are positioned before the grid and
	/// connecting lines, because both read Point.localPosition.
	/// </summary>
	public void Build(){
		if(root!=null)	
			return;
		root= new GameObject();
		root.name="Root Diagram";
		root.transform.parent=this.transform;
		// Root goes to the box's lower-left corner, then its local z is forced to 0. The
		// children's negative z values (-1 axes and lines, -2 points, -3 unit labels) are
		// therefore offsets from the parent's plane.
		root.transform.position=boxCenter-boxSize/2f;
		root.transform.localPosition=new Vector3(root.transform.localPosition.x ,root.transform.localPosition.y,0);

		//** AXISX
		GameObject objAxis= new GameObject();
		objAxis.name="Axis X";
		objAxis.transform.parent=root.transform;
		// Centres the axis between its offsets. Example: width 400, left offset 20, right offset
		// 10 gives x = 20 + 370/2 = 205 and a length of 370.
		objAxis.transform.localPosition=new Vector3(axisX.offsetLeftOrBottom  +   (boxSize.x-axisX.offsetRightOrUp-axisX.offsetLeftOrBottom)/2 ,spaceBottomForText,-1 );
		if(enableSpriteAxisX)
			DrawContinuosLine(objAxis, boxSize.x- axisX.offsetLeftOrBottom- axisX.offsetRightOrUp   ,axisX);
		// Moves the sprite down by half its height so its top edge lies on the axis line. Without
		// a sprite there is no renderer and nothing moves.
		objAxis.transform.localPosition= objAxis.transform.localPosition+ (objAxis.renderer!=null ? Vector3.down *(objAxis.renderer.bounds.size.y/2):Vector3.zero); 
		
		if(labelMesaureUnitX.enableLabelMesaureUnit){
			// Parented to root with FIXED, so the caption stays at the relative box position
			// instead of snapping to an edge.
			AddTextMesh(root, PositionText.FIXED, new Vector3( labelMesaureUnitX.relativePosition.x * boxSize.x,labelMesaureUnitX.relativePosition.y * boxSize.y,-3),Vector3.forward *labelMesaureUnitX.eulerAngleRotation,labelMesaureUnitX.font,labelMesaureUnitX.anchor,labelMesaureUnitX.scaleFont, labelMesaureUnitX.colorFont,labelMesaureUnitX.textLabelMesaureUnit);
		}
		
		//** AXISY
		objAxis= new GameObject();
		objAxis.name="Axis Y";
		objAxis.transform.parent=root.transform;
		// The Y axis sprite is sized along its local X first, then turned 90° below.
		objAxis.transform.localPosition=new Vector3(spaceLeftForText ,axisY.offsetLeftOrBottom  +   (boxSize.y-axisY.offsetRightOrUp-axisY.offsetLeftOrBottom)/2 ,-1 );
		if(enableSpriteAxisY)
			DrawContinuosLine(objAxis, boxSize.y- axisY.offsetLeftOrBottom- axisY.offsetRightOrUp  ,axisY);
		objAxis.transform.localEulerAngles=Vector3.forward*90;
		// After the rotation, bounds.size.x is the line's thickness, so this shift puts its right
		// edge on x = spaceLeftForText.
		objAxis.transform.localPosition= objAxis.transform.localPosition+ (objAxis.renderer!=null ? Vector3.left *(objAxis.renderer.bounds.size.x/2):Vector3.zero); 
		if(labelMesaureUnitY.enableLabelMesaureUnit){
			AddTextMesh(root, PositionText.FIXED, new Vector3( labelMesaureUnitY.relativePosition.x * boxSize.x,labelMesaureUnitY.relativePosition.y * boxSize.y,-3),Vector3.forward *labelMesaureUnitY.eulerAngleRotation,labelMesaureUnitY.font,labelMesaureUnitY.anchor,labelMesaureUnitY.scaleFont, labelMesaureUnitY.colorFont,labelMesaureUnitY.textLabelMesaureUnit);
		}
		
		
		//** OBJ POINT
		if(allPoints==null || allPoints.Length==0){
			// Each point is a fresh clone of defaultPoint with only valueXY replaced.
			allPoints=new Point[pointsValues.Length];
			for(int i=0; i < allPoints.Length ;i ++){
				Point p = (Point)defaultPoint.Clone();
				p.valueXY=pointsValues[i];
				allPoints[i]=p;
			}
		}
		
		
		if(allPoints.Length>0){
			//** obtenemos el mayor y el menor Y,  
			int indexMaxX=0, indexMaxY=0;
			int indexMinX=0, indexMinY=0;
			// Starts from index 0 as both the maximum and the minimum. Ties keep the earliest
			// index, and an element that raises the maximum cannot also lower the minimum.
			for(int i=1; i < allPoints.Length ;i ++){
				if(allPoints[i].valueXY.x > allPoints[ indexMaxX].valueXY.x)
					indexMaxX=i;
				else if(allPoints[i].valueXY.x <allPoints[indexMinX].valueXY.x)
					indexMinX=i;
				if(allPoints[i].valueXY.y > allPoints[indexMaxY].valueXY.y)
					indexMaxY=i;
				else if(allPoints[i].valueXY.y <allPoints[indexMinY].valueXY.y)
					indexMinY=i;
			}
			// Despite their names, maxYPoint holds the largest X with the (possibly fixed) largest
			// Y, and minYPoint the smallest X with the smallest Y; together they are the corners
			// of the data range.
			Vector2 maxYPoint = new Vector2(allPoints[indexMaxX].valueXY.x, (useMinMaxFix && maxYValueFix>allPoints[indexMaxY].valueXY.y) ? maxYValueFix : allPoints[indexMaxY].valueXY.y) ; 
			Vector2 minYPoint = new Vector2(allPoints[indexMinX].valueXY.x, (useMinMaxFix && minYValueFix<allPoints[indexMinY].valueXY.y) ? minYValueFix : allPoints[indexMinY].valueXY.y) ; 
			
			// A flat range would divide by zero when mapping. Example: every Y equal to 5 becomes
			// the range 5 to 6, so all points sit on the bottom offset.
			if(minYPoint.y == maxYPoint.y){
				maxYPoint.y++;
			}
			if(minYPoint.x == maxYPoint.x){
				maxYPoint.x++;
			}
			
			maxYValueCalculated= maxYPoint.y;
			minYValueCalculated= minYPoint.y;
			// Turns every label off, then marks the highest point UP and the lowest DOWN. With one
			// point, or all Y equal, both indices are 0 and DOWN is the one that stays.
			if(enableLabelOnlyMaxAndMin && defaultPoint.enableTextLabel){
				for(int i=0; i < allPoints.Length ;i ++){
					allPoints[i].enableTextLabel=false;
				}
				allPoints[indexMaxY].enableTextLabel=true;
				allPoints[indexMaxY].positionLabel=PositionText.UP;
				allPoints[indexMinY].enableTextLabel=true;
				allPoints[indexMinY].positionLabel=PositionText.DOWN;
			}
			
			//' OBTENEMOS LA POSICION DE LOS PUNTOS
			float posAxisOffsetPointBottom = spaceBottomForText + (boxSize.y-spaceBottomForText)*relativeInitialOffsetPointY;
			float posAxisOffsetPointUp   =spaceBottomForText + (boxSize.y-spaceBottomForText)*(1-relativeFinalOffsetPointY);
			float posAxisOffsetPointLeft   =spaceLeftForText + (boxSize.x-spaceLeftForText)*relativeInitialOffsetPointX;
			float posAxisOffsetPointRight   =spaceLeftForText + (boxSize.x-spaceLeftForText)*(1-relativeFinalOffsetPointX);
			
			for(int i=0; i < allPoints.Length ;i ++){
				GameObject objPoint= new GameObject();
				objPoint.transform.parent=root.transform;
				objPoint.name="Point"+i;
				//si esta habilitado el flag, la distancia entre los puntos sera la misma 
				if(equalDistanceFromPoints){
					// Points are spaced evenly by index and their X values are ignored. A single
					// point sits at the left offset, as it does without this flag.
					objPoint.transform.localPosition=new Vector3(posAxisOffsetPointLeft+ (posAxisOffsetPointRight-posAxisOffsetPointLeft)* (i/ ((float)Mathf.Max(1, allPoints.Length-1)) ) ,posAxisOffsetPointBottom+ (posAxisOffsetPointUp-posAxisOffsetPointBottom)*(allPoints[i].valueXY.y - minYPoint.y)/ (maxYPoint.y-minYPoint.y) ,-2 );
				}else{
					// Linear mapping from value to position. Example: X range 0 to 10 with left 50
					// and right 350 puts x = 5 at 50 + 300*0.5 = 200; Y is mapped the same way.
					objPoint.transform.localPosition=new Vector3(posAxisOffsetPointLeft+ (posAxisOffsetPointRight-posAxisOffsetPointLeft)* (allPoints[i].valueXY.x - minYPoint.x)/ (maxYPoint.x-minYPoint.x) ,posAxisOffsetPointBottom+ (posAxisOffsetPointUp-posAxisOffsetPointBottom)*(allPoints[i].valueXY.y - minYPoint.y)/ (maxYPoint.y-minYPoint.y) ,-2 );
				}
				// Saved for the line-drawing code below, which works only from these positions.
				allPoints[i].localPosition =objPoint.transform.localPosition;
				
				if(allPoints[i].enableSprite){
					tk2dSprite spr = objPoint.AddComponent<tk2dSprite>();
					spr.Collection= allPoints[i].collection;
					spr.spriteId= allPoints[i].spriteId;
					spr.scale=allPoints[i].scaleSprite;
					spr.color = allPoints[i].colorSprite;
					spr.ForceBuild();
				}
				if(allPoints[i].enableTextLabel){
					String addText ="";
					if(allPoints[i].addValueXToText && allPoints[i].addValueYToText){
						addText=allPoints[i].separatorText;
					}
					// Values are formatted with "0.#", so 3.14 prints "3.1" and 5 prints "5".
					// Example: prefix "(", X 2, separator ",", Y 3.14, suffix ")" gives "(2,3.1)".
					String txt =allPoints[i].prefixText+(allPoints[i].addValueXToText? ("" + allPoints[i].valueXY.x.ToString("0.#")) : "")+addText+(allPoints[i].addValueYToText? (""+allPoints[i].valueXY.y.ToString("0.#")) : "")+allPoints[i].suffixText;
					// The label is a child of the point object, so FIXED positions are relative to
					// the point.
					AddTextMesh(objPoint, allPoints[i].positionLabel, new Vector3(allPoints[i].localPositionLabel.x, allPoints[i].localPositionLabel.y, -7),Vector3.forward *allPoints[i].eulerAngleRotation,allPoints[i].font,allPoints[i].anchor,allPoints[i].scaleFont, allPoints[i].colorFont,txt);
				}
			}
		}
		
		
		//************* LINE INTERNAL
		if(horizontalLines.enableLine){
			float lengthLineX= boxSize.x-spaceLeftForText;
			float lengthLineY= boxSize.y-spaceBottomForText;
			if(horizontalLines.lineOnlyOnPoint){
				for(int i=0; i < allPoints.Length ;i ++){
					if(allPoints[i].enableLinesOnY){
						// (boxSize.x+spaceLeftForText)/2 is the centre of the plot area's width,
						// so a line of length lengthLineX spans it exactly.
						Vector3 posFirstObj =Vector3.up* allPoints[i].localPosition.y + Vector3.right*( (boxSize.x+spaceLeftForText)/2 );
						if(horizontalLines.lineType.typeLine==TypeLine.CONTINUOS_LINE){
							GameObject internalLine= new GameObject();
							internalLine.name="internalLineHorizontal"+i;
							internalLine.transform.parent=root.transform;
							internalLine.transform.localPosition=posFirstObj;
							DrawContinuosLine(internalLine, lengthLineX, horizontalLines.lineType);
						}else{
							// Dotted lines use a two-point path in root space, since
							// DrawDottedLine parents the dots to root.
							Vector3[] path = new Vector3[2] { posFirstObj + Vector3.left*lengthLineX/2,
								posFirstObj+ Vector3.right*lengthLineX/2};
							DrawDottedLine(path, horizontalLines.lineType, "internalLineHorizontal"+i);
						}
					}
					
				}
			}else{
				
				Vector3 posFirstObj =Vector3.up*(spaceBottomForText+ lengthLineY* horizontalLines.relativeInitialOffset) + Vector3.right*( (boxSize.x+spaceLeftForText)/2 );
				// Spacing between evenly placed lines, taken from the fractions of the plot height
				// left after the two offsets.
				float distance=( lengthLineY* (1-horizontalLines.relativeInitialOffset- horizontalLines.relativeFinalOffset)/ (horizontalLines.number-1) );
				for(int i=0; i < horizontalLines.number ;i ++){
					if(horizontalLines.lineType.typeLine==TypeLine.CONTINUOS_LINE){
						GameObject internalLine= new GameObject();
						internalLine.name="internalLineHorizontal"+i;
						internalLine.transform.parent=root.transform;
						internalLine.transform.localPosition=posFirstObj;
						DrawContinuosLine(internalLine, lengthLineX, horizontalLines.lineType);
					}else{
						Vector3[] path = new Vector3[2] { posFirstObj + Vector3.left*lengthLineX/2,
							posFirstObj+ Vector3.right*lengthLineX/2};
						DrawDottedLine(path, horizontalLines.lineType, "internalLineHorizontal"+i);
					}
					
					
					// Records the world Y of the first and last lines by adding root's world Y to
					// their local Y.
					if(i==0){
						minYWorldPosition=  root.transform.position.y+ posFirstObj.y;
					}
					if(i== horizontalLines.number-1){
						maxYWorldPosition=  root.transform.position.y+ posFirstObj.y;
					}
					posFirstObj.y+= distance;
				}
			}
		}
		if(verticalLines.enableLine){
			float lengthLineY= boxSize.y-spaceBottomForText;
			float lengthLineX= boxSize.x-spaceLeftForText;
			if(verticalLines.lineOnlyOnPoint){
				for(int i=0; i < allPoints.Length ;i ++){
					// The vertical per-point lines mark the point's X, so they follow enableLinesOnX;
					// the horizontal ones follow enableLinesOnY.
					if(allPoints[i].enableLinesOnX){
						// (boxSize.y+spaceBottomForText)/2 is the centre of the plot area's
						// height.
						Vector3 posFirstObj = Vector3.right *allPoints[i].localPosition.x+ Vector3.up*((boxSize.y+spaceBottomForText)/2);
						
						
						if(verticalLines.lineType.typeLine==TypeLine.CONTINUOS_LINE){
							GameObject internalLine= new GameObject();
							internalLine.name="internalLineVerticaly"+i;
							internalLine.transform.parent=root.transform;
							internalLine.transform.localPosition=posFirstObj;
							
							DrawContinuosLine(internalLine, lengthLineY  ,verticalLines.lineType);
							// The rotation is applied after the length is set, because
							// DrawContinuosLine sizes the sprite along its local X.
							internalLine.transform.localEulerAngles= Vector3.forward*90;
						}else{
							Vector3 first =posFirstObj+ Vector3.down* lengthLineY/2;
							Vector3 second =posFirstObj+ Vector3.up* lengthLineY/2;
							Vector3[] path = new Vector3[2] { first,
								second};
							DrawDottedLine(path, verticalLines.lineType,"internalLineVerticaly"+i);
						}
					}
				}
			}else{
				Vector3 posFirstObj = Vector3.right *(spaceLeftForText+lengthLineX* verticalLines.relativeInitialOffset)+ Vector3.up*((boxSize.y+spaceBottomForText)/2);
				// Same spacing rule as the horizontal lines, applied to the plot width.
				float distance = (lengthLineX- lengthLineX*verticalLines.relativeInitialOffset- lengthLineX*verticalLines.relativeFinalOffset)/ (verticalLines.number-1);
				for(int i=0; i < verticalLines.number ;i ++){
					
					if(verticalLines.lineType.typeLine==TypeLine.CONTINUOS_LINE){
						GameObject internalLine= new GameObject();
						internalLine.name="internalLineVerticaly"+i;
						internalLine.transform.parent=root.transform;
						internalLine.transform.localPosition=posFirstObj;
						DrawContinuosLine(internalLine, lengthLineY, verticalLines.lineType);
						internalLine.transform.localEulerAngles= Vector3.forward*90;
					}else{
						Vector3 first =posFirstObj+ Vector3.down* lengthLineY/2;
						Vector3 second =posFirstObj+ Vector3.up* lengthLineY/2;
						Vector3[] path = new Vector3[2] { first,
							second};
						DrawDottedLine(path,verticalLines.lineType, "internalLineVerticaly"+i);
					}
					posFirstObj.x+= distance;
				}
			}
		}
		
		// One stretched sprite per consecutive pair of points, in array order rather than sorted
		// by X: placed at the segment midpoint with the segment's length, then tilted.
		if(lineDiagram.typeLine==TypeLine.CONTINUOS_LINE){
			for(int i=0; i <allPoints.Length -1 ;i ++){
				float distance= Mathf.Pow( Mathf.Pow( allPoints[i].localPosition.x- allPoints[i+1].localPosition.x,2) + Mathf.Pow(allPoints[i].localPosition.y-  allPoints[i+1].localPosition.y,2), 0.5f);
				GameObject lineDiagramObj= new GameObject();
				lineDiagramObj.name="LineDiagram"+i;
				lineDiagramObj.transform.parent=root.transform;
				lineDiagramObj.transform.localPosition= new Vector3( (allPoints[i].localPosition.x + allPoints[i+1].localPosition.x)/2 ,(allPoints[i].localPosition.y + allPoints[i+1].localPosition.y)/2  ,-1);
				DrawContinuosLine(lineDiagramObj, distance ,lineDiagram);
				
				// Asin of dy/length gives the tilt within the range ±90°, which is enough because
				// the sprite is symmetric. Points that coincide give length 0 and no tilt. The
				// factor converts radians to degrees.
				lineDiagramObj.transform.localEulerAngles=  Vector3.forward *57.29578f *Mathf.Asin( distance>0 ? (allPoints[i+1].localPosition.y-allPoints[i].localPosition.y)/distance : 0);
			}
		}else{
			// In dotted mode, the whole polyline is resampled as one path, so dots keep an even
			// spacing across the corners.
			Vector3[] path = new Vector3[allPoints.Length];
			for(int kk=0; kk < allPoints.Length;kk++){
				path[kk]= allPoints[kk].localPosition;
			}
			DrawDottedLine(path, lineDiagram, "LineDiagram");
			
		}
	}

	/// <summary>
	/// Clears the stored points as well as the built objects, so the next Build re-clones from
	/// pointsValues unless SetPoints is called again.
	/// </summary>
	public void DestroyAll(){
		this.allPoints=null;
		if(root!=null){
			DestroyImmediate(root);
			root=null;
		}
	}
	
	/**
*	size: longitud totoal 
* 
* 
*/
	void DrawContinuosLine(GameObject obj , float size, LineDiagram line){
		
		// Sizes a line sprite so its measured world width equals size. The sliced branch scales
		// dimensions.x: for example, dimensions 64 measured at 32 and size 100 gives 200. The
		// plain branch scales scale.x: for example, scale 1 measured at 16 gives 6.25.
		if(line.useSlicedSprite){
			tk2dSlicedSprite sprite = obj.AddComponent<tk2dSlicedSprite>();
			sprite.Collection=line.collection;
			sprite.spriteId=line.spriteId;
			sprite.anchor=tk2dSprite.Anchor.MiddleCenter;
			sprite.scale=line.scaleSprite;
			sprite.color=line.colorSprite;
			sprite.SetBorder(line.borderLeft,line.borderBottom,line.borderRight,line.borderTop);
			sprite.dimensions=line.dimensions;
			sprite.ForceBuild();
			Bounds bounds=sprite.renderer.bounds;
			Debug.LogWarning( size +" "  + sprite.dimensions.x +" "+(bounds.size.x -bounds.size.x*sprite.borderLeft-bounds.size.x*sprite.borderRight ));
			
			float finalLength =size *sprite.dimensions.x/bounds.size.x;
			sprite.dimensions=new Vector2(finalLength,sprite.dimensions.y);
		}else{
			tk2dSprite sprite = obj.AddComponent<tk2dSprite>();
			sprite.Collection=line.collection;
			sprite.spriteId=line.spriteId;
			sprite.scale=line.scaleSprite;
			sprite.color=line.colorSprite;
			sprite.ForceBuild();
			Bounds boundsWidthScale= sprite.GetBounds();
			
			float finalScaleX = size*line.scaleSprite.x/boundsWidthScale.size.x;
			sprite.scale= new Vector3(finalScaleX, sprite.scale.y, sprite.scale.z);
		}
	}
	
	/// <summary>
	/// Sum of the segment lengths, which is 0 for paths with fewer than two points.
	/// </summary>
	private float PathLength( Vector3[] path ) {
		float totalLength = 0f;
		for ( int i = 0; i < path.Length-1; i++ ) {
			totalLength += Vector3.Distance( path[i], path[i+1] );
		}
		return totalLength;
	}
	
	/// <summary>
	/// Finds the point a given fraction of the way along the path. Example: segments of 3 and 1
	/// give cumulative fractions 0, 0.75 and 1; percent 0.5 picks segment 0 and interpolates at
	/// 0.5/0.75 ≈ 0.67 along it.
	/// </summary>
	private Vector3 PointOnPathPercent ( Vector3[] path, float percent ) {
		float totalLength = PathLength( path );
		
		float[] percentLength = new float[ path.Length ];
		percentLength[0] = 0.0f;
		float lengthSoFar = 0.0f;
		for ( int i = 0; i < path.Length-1; i++ ) {
			lengthSoFar += Vector3.Distance( path[i], path[i+1] );
			percentLength[i+1] = lengthSoFar / totalLength;
		}
		
		int index = 0;
		for ( int i = 0; i < percentLength.Length; i++ ) {
			//either we are greater than or equal to the last one or we need to wait until we are
			if ( percentLength[i] <= percent ) {
				index = i;
			}
		}
		
		// Returning the end point here keeps index+1 inside the array when percent reaches 1.
		if ( percent >= 1.0f ) {
			return path[ path.Length-1 ];
		}else {
			return Vector3.Lerp( path[index], path[index+1], Mathf.InverseLerp( percentLength[index], percentLength[index+1], percent ) );
		}
	}
	
	
	/// <summary>
	/// Resamples the path into numberOfSegments+1 evenly spaced points, including both ends.
	/// Example: length 10 with density 0.5 gives 5 segments and 6 dots, 2 units apart.
	/// </summary>
	private  Vector3[] GenerateDividedPath(Vector3[] path, float density){
		// Zero or negative density becomes a tiny positive value, which usually yields zero
		// segments and a single dot.
		density = Mathf.Max( density, 1e-07f );
		
		
		float totalLength = PathLength( path );
		// When the path is shorter than 1/density, numberOfSegments is 0 and the single dot is
		// the start point.
		int numberOfSegments = Mathf.FloorToInt( totalLength * density );
		
		Vector3[] newPath = new Vector3[ numberOfSegments+1 ];
		for ( int i = 0; i < numberOfSegments+1; i++ ) {
			newPath[i] = numberOfSegments > 0 ? PointOnPathPercent( path, (float)i / (float)numberOfSegments ) : path[0];
		}
		
		
		return newPath;
	}
	
	
	/// <summary>
	/// Places one dot sprite per resampled point, named text-i, then turns each dot along the path.
	/// </summary>
	private void DrawDottedLine(Vector3[] path,LineDiagram  line , string text){
		path=GenerateDividedPath(path, line.density);
		List<tk2dSprite> listSprite= new List<tk2dSprite>();
		for ( int i = 0; i < path.Length; i++ ) {
			Vector3 currentPoint= path[i];
			GameObject dotObj= new GameObject();
			tk2dSprite dotSprite=dotObj.AddComponent<tk2dSprite>();
			dotSprite.Collection=line.collection;
			dotSprite.spriteId=line.spriteId;
			dotSprite.scale=line.scaleSprite;
			dotSprite.color=line.colorSprite;
			dotSprite.ForceBuild();
			dotObj.name=text+"-"+i;
			dotObj.transform.parent= root.transform;
			// Set as a local position under root, so callers must give the path in root space.
			dotObj.transform.localPosition=new Vector3( currentPoint.x,currentPoint.y,currentPoint.z);
			listSprite.Add(dotSprite);
		}
		
		// Each dot is rotated to follow the path, using its neighbours, or itself for the end
		// dots. A single dot has no neighbour to follow and keeps no rotation.
		for ( int i = 0; listSprite.Count > 1 && i < listSprite.Count; i++ ) {
			if(i>0 && i <listSprite.Count-1){
				listSprite[i].transform.localEulerAngles= EulerAngleDiferencePoints( listSprite[i-1].transform.position, listSprite[i+1].transform.position);
			}else if(i==0){
				listSprite[i].transform.localEulerAngles= EulerAngleDiferencePoints( listSprite[i].transform.position, listSprite[i+1].transform.position);
			}else if(i==listSprite.Count-1){
				listSprite[i].transform.localEulerAngles= EulerAngleDiferencePoints( listSprite[i-1].transform.position, listSprite[i].transform.position);
			}
		}
		
	}
	
	/// <summary>
	/// Returns the Z rotation that aligns local X with point1→point2: asin(dy/length) converted to
	/// degrees, within ±90°.
	/// </summary>
	private Vector3 EulerAngleDiferencePoints (Vector3 point1, Vector3 point2){
		float distance=Mathf.Pow( Mathf.Pow( point1.x- point2.x,2) + Mathf.Pow(point1.y-  point2.y,2), 0.5f);
		return  Vector3.forward *57.29578f *Mathf.Asin( (point2.y-point1.y)/distance);
	}
	
	/// <summary>
	/// Creates a text child of parentObj. Non-FIXED positions then snap to the matching edge of the
	/// parent's renderer and set the anchor to match; a parent without a renderer uses size 0,
	/// which puts the label on the parent's origin. Finally the label is pushed back inside the
	/// box.
	/// </summary>
	private void AddTextMesh(GameObject parentObj, PositionText positionText , Vector3 position, Vector3 eulerAngles,tk2dFontData font, TextAnchor anchor,Vector3 scale, Color color,String text){
		GameObject obj = new GameObject();
		obj.transform.parent=parentObj.transform;
		obj.transform.localPosition= position;
		obj.transform.localEulerAngles= eulerAngles;
		tk2dTextMesh textSprite = obj.AddComponent<tk2dTextMesh>();
		textSprite.font=font;
		textSprite.scale= scale;
		textSprite.color= color;
		textSprite.anchor=anchor;
		textSprite.text=text;
		textSprite.Commit();
		
		float size=0;
		if(parentObj.renderer!=null){
			size= parentObj.renderer.bounds.size.y;
		}
		if(positionText == PositionText.UP){
			if(parentObj.renderer!=null){
				size= parentObj.renderer.bounds.size.y;
			}
			obj.transform.localPosition=new Vector3(0, size/2-10, -1);
			textSprite.anchor= TextAnchor.LowerCenter;
		}else if(positionText ==PositionText.DOWN){
			if(parentObj.renderer!=null){
				size= parentObj.renderer.bounds.size.y;
			}
			obj.transform.localPosition=new Vector3(0, -size/2, -1);
			textSprite.anchor= TextAnchor.UpperCenter;
		}else if(positionText ==PositionText.LEFT){
			if(parentObj.renderer!=null){
				size= parentObj.renderer.bounds.size.x;
			}
			obj.transform.localPosition=new Vector3(-size/2, 0, -1);
			textSprite.anchor= TextAnchor.MiddleLeft;
		}else if(positionText ==PositionText.RIGHT){
			if(parentObj.renderer!=null){
				size= parentObj.renderer.bounds.size.x;
			}
			obj.transform.localPosition=new Vector3(size/2, 0, -1);
			textSprite.anchor= TextAnchor.MiddleRight;
		}
		// Commits again so the anchor and position changes apply before the bounds are measured
		// below.
		textSprite.Commit();
		
		
		float distance=0;
		
		// Clamps the label to the box edges one side at a time. Example: top edge at 310 with the
		// box top at 300 moves it down 10. The bottom and left checks run after the top and right
		// ones, so a label larger than the box ends up aligned to the bottom and left.
		distance = textSprite.renderer.bounds.center.y+ textSprite.renderer.bounds.size.y/2- (root.transform.position.y + boxSize.y);
		if(distance>0){
			textSprite.transform.position+=Vector3.down* distance;
		}
		
		distance=textSprite.renderer.bounds.center.y- textSprite.renderer.bounds.size.y/2- root.transform.position.y;
		if(distance<0){
			textSprite.transform.position+=Vector3.up* Mathf.Abs(distance);
		}
		
		distance=textSprite.renderer.bounds.center.x+ textSprite.renderer.bounds.size.x/2 -(root.transform.position.x+boxSize.x);
		if(distance>0){
			textSprite.transform.position+=Vector3.left* distance;
		}
		
		distance=textSprite.renderer.bounds.center.x-  textSprite.renderer.bounds.size.x/2 - root.transform.position.x;
		if(distance<0){
			textSprite.transform.position+=Vector3.right* Mathf.Abs(distance);
		}
	}
	
}
