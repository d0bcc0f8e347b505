/*
 * Splits a polygon given as 2D points into triangles by ear clipping and returns vertex indices in
 * groups of three. Triangulate uses the sign of Area's shoelace sum to fix the walk order. It then
 * keeps asking Snip whether three consecutive remaining vertices form an ear. When one does, it
 * emits that triangle and drops the middle vertex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Experimental.Rendering;

namespace AmplifyImpostors
{
	public class Triangulator
	{
		private List<Vector2> m_points = new List<Vector2>();

		public Triangulator ( Vector2[] points )
		{
			m_points = new List<Vector2> ( points );
		}

		/// <summary>
		/// When invertY is set, each y becomes 1 - y. A call that passes only the array binds to
		/// the one-argument constructor, which never flips.
		/// </summary>
		public Triangulator ( Vector2[] points, bool invertY = true )
		{
			if ( invertY )
			{
				m_points = new List<Vector2> ();

				for ( int i = 0; i < points.Length; i++ )
				{
					m_points.Add ( new Vector2 ( points [ i ].x, 1f - points [ i ].y ) );
				}
			}
			else
			{
				m_points = new List<Vector2> ( points );
			}
		}

		public List<Vector2> Points { get { return m_points; } }

		public int[] Triangulate ()
		{
			List<int> indices = new List<int> ();

			int n = m_points.Count;
			if ( n < 3 )
				return indices.ToArray ();

			int[] V = new int[ n ];
			// A positive shoelace area keeps index order and any other value reverses it, so the
			// clipping walk always sees one winding.
			if ( Area () > 0 )
			{
				for ( int v = 0; v < n; v++ )
					V [ v ] = v;
			}
			else
			{
				for ( int v = 0; v < n; v++ )
					V [ v ] = ( n - 1 ) - v;
			}

			int nv = n;
			int count = 2 * nv;
			int flipcount = 0;

			for ( int v = nv - 1; nv > 2; )
			{
				// count allows 2 * nv tries without a clip. Once it runs out, the triangles found
				// so far are returned.
				if ( ( count-- ) <= 0 )
				{
					return indices.ToArray(); //Error, probably bad polygon.
				}

				int u = v;
				if ( nv <= u )
					u = 0;
				v = u + 1;
				if ( nv <= v )
					v = 0;
				int w = v + 1;
				if ( nv <= w )
					w = 0;

				if ( Snip ( u, v, w, nv, V ) )
				{
					int a = V [ u ];
					int b = V [ v ];
					int c = V [ w ];

					indices.Add ( a );
					indices.Add ( b );
					indices.Add ( c );

					flipcount++;

					int s, t;
					for ( s = v, t = v + 1; t < nv; s++, t++ )
					{
						V [ s ] = V [ t ];
					}
					nv--;

					count = 2 * nv;
				}
			}

			// For the square (0,0),(1,0),(1,1),(0,1), the clips are 3,0,1 and then 1,2,3, so the
			// result is 3,2,1,1,0,3.
			indices.Reverse ();

			return indices.ToArray ();
		}

		private float Area ()
		{
			int n = m_points.Count;
			float A = 0.0f;

			for ( int p = n - 1, q = 0; q < n; p = q++ )
			{
				Vector2 pval = m_points [ p ];
				Vector2 qval = m_points [ q ];
				A += pval.x * qval.y - qval.x * pval.y;
			}

			return ( A * 0.5f );
		}

		private bool Snip ( int u, int v, int w, int n, int[] V )
		{
			int p;

			Vector2 A = m_points [ V [ u ] ];
			Vector2 B = m_points [ V [ v ] ];
			Vector2 C = m_points [ V [ w ] ];

			// Corners whose cross product is below Mathf.Epsilon are rejected.
			if ( Mathf.Epsilon > ( ( ( B.x - A.x ) * ( C.y - A.y ) ) - ( ( B.y - A.y ) * ( C.x - A.x ) ) ) )
				return false;

			for ( p = 0; p < n; p++ )
			{
				if ( ( p == u ) || ( p == v ) || ( p == w ) )
					continue;

				Vector2 P = m_points [ V [ p ] ];

				if ( InsideTriangle ( P, A, B, C ) )
					return false;
			}

			return true;
		}

		private bool InsideTriangle ( Vector2 pt, Vector2 v1, Vector2 v2, Vector2 v3 )
		{
			bool b1, b2, b3;

			b1 = Vector2Ex.Cross ( pt, v1, v2 ) < 0.0f;
			b2 = Vector2Ex.Cross ( pt, v2, v3 ) < 0.0f;
			b3 = Vector2Ex.Cross ( pt, v3, v1 ) < 0.0f;

			// A point counts as inside when all three Cross results fall on the same side of zero.
			return ( ( b1 == b2 ) && ( b2 == b3 ) );
		}
	}
}
