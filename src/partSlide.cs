using UnityEngine;
using System.Collections.Generic;

public class partSlide : MonoBehaviour {

   public List<UISprite> parts;
   
   public string empty;
   public string fill;

/// <summary>
/// Shows val filled segments out of the first five sprites. All five are reset to empty, then the
/// first val are set to fill, so val must be 0 to 5 and parts must hold at least five entries; for
/// example, val 3 gives three filled and two empty.
/// </summary>
public void slide(int val)
{


for(int i = 0; i != 5; i++)
    {
     parts[i].spriteName = empty;

    }

      for(int j = 0; j != val; j++)
    {
     parts[j].spriteName = fill;
    }


}

   
}
