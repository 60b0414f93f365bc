/*
 * Holds one frame's ordered roto points and a closed-curve flag, with lookups that skip disabled
 * points and wrap at the list ends, and a Clone that clones each point.
 */
using System;
using System.Collections.Generic;

namespace GalvaVik
{
  public class RotoFrame
  {
    private bool curveClosed = false;
    public bool CurveClosed
    {
      get { return curveClosed; }
      set { curveClosed = value; }
    }

    public List<RotoPoint> RotoPoints
    {
      get { return rotoPoints; }
      set { rotoPoints = value; }
    }

    private List<RotoPoint> rotoPoints = new List<RotoPoint>();

    public RotoFrame()
    {

    }

    public int EnabledCount
    {
      get
      {
        int num = 0;
        foreach ( RotoPoint rotoPoint in rotoPoints )
        {
          if ( rotoPoint.Enabled ) num++;
        }
        return num;
      }
    }

    /// <summary>
    /// Walks the list decrementing index at each enabled point, returning the one reached at zero;
    /// null if fewer enabled points exist.
    /// </summary>
    public RotoPoint EnabledRotoPoint( int index )
    {
      for ( int i = 0; i < rotoPoints.Count; i++ )
      {
        if ( rotoPoints[i].Enabled )
        {
          if ( index == 0 )
          {
            return rotoPoints[i];
          }
          index--;
        }
        if ( index < 0 ) return null;
      }
      return null;
    }

    /// <summary>
    /// Steps backward with wrap-around to the nearest enabled point; with points 0 and 2 of four
    /// enabled, index 0 goes to 3, then 2.
    /// </summary>
    public int PreviousEnabledRotoPointIndex( int index )
    {
      int tmp = index - 1;
      if ( tmp == -1 )
      {
        tmp = rotoPoints.Count - 1;
      }
      while ( !rotoPoints[tmp].Enabled && tmp >= 0 )
      {
        tmp--;
        if ( tmp == -1 )
        {
          tmp = rotoPoints.Count - 1;
        }
      }
      return tmp;
    }

    /// <summary>
    /// Forward counterpart: with points 0 and 2 of four enabled, index 2 goes to 3, wraps to 0 and
    /// returns 0.
    /// </summary>
    public int NextEnabledRotoPointIndex( int index )
    {
      int tmp = index + 1;
      if ( tmp == rotoPoints.Count )
      {
        tmp = 0;
      }
      while ( !rotoPoints[tmp].Enabled && tmp < rotoPoints.Count )
      {
        tmp++;
        if ( tmp == rotoPoints.Count )
        {
          tmp = 0;
        }
      }
      return tmp;
    }

    public object Clone()
    {
      // MemberwiseClone copies CurveClosed; the list is then rebuilt so the clone gets its own
      // list of cloned points.
      RotoFrame newRF = this.MemberwiseClone() as RotoFrame;
      if ( rotoPoints != null )
      {
        List<RotoPoint> newRotoPoints = new List<RotoPoint>();
        foreach ( RotoPoint rotoPoint in rotoPoints )
        {
          newRotoPoints.Add( (RotoPoint)rotoPoint.Clone() );
        }
        newRF.rotoPoints = newRotoPoints;
      }
      return newRF;
    }
  }
}
