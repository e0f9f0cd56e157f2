/*
 * Draws a filled disc or a ring as a UI graphic covering fillPercent of a full turn; Update clamps
 * the ring thickness and OnFillVBO emits one quad per degree.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


[ExecuteInEditMode]
public class UICircle : Graphic
{
     public bool fill = true;
     public int thikness = 5;
     [Range(0, 100)] public int fillPercent;

     void Update()
     {
          // Thickness stays between 0 and half the rect width, for example 0 to 50 for a 100-wide
          // rect.
          thikness = (int)Mathf.Clamp(thikness, 0, rectTransform.rect.width / 2);
     }
     protected override void OnFillVBO(List<UIVertex> vbo)
     {
          // With pivot x 0.5 and width 100 the radius is -50, the minus sign turning the start
          // angle by half a turn; a thickness of 5 gives an inner radius of -45.
          float outer = -rectTransform.pivot.x * rectTransform.rect.width;
          float inner = -rectTransform.pivot.x * rectTransform.rect.width + thikness;

          vbo.Clear();

          var vert = UIVertex.simpleVert;
          Vector2 pos0 = Vector2.zero;
          Vector2 pos1 = Vector2.zero;
          float newFillPercent = (float)fillPercent / 100f;
          // 361 rather than 360 lets a full fill reach angle 360 and close the shape; 50 percent
          // gives 180 quads.
          int maxDegrees = (int)(361f * newFillPercent);
          for (int i = 0; i < maxDegrees; i++)
          {
               float rad = Mathf.Deg2Rad * (i);
               float c = Mathf.Cos(rad);
               float s = Mathf.Sin(rad);

               vert.color = color;

               // Each quad joins the previous outer point to the current one; filled mode folds
               // the other two corners onto the centre, and ring mode uses the current and
               // previous inner points.
               vert.position = pos0;
               vbo.Add(vert);

               pos0 = new Vector2(outer * c, outer * s);
               vert.position = pos0;
               vbo.Add(vert);

               if (fill)
               {
                    vert.position = Vector2.zero;
                    vbo.Add(vert);
                    vbo.Add(vert);
               }
               else
               {
                    vert.position = new Vector2(inner * c, inner * s);
                    vbo.Add(vert);

                    vert.position = pos1;
                    vbo.Add(vert);

                    pos1 = new Vector2(inner * c, inner * s);
               }
          }
     }
}
