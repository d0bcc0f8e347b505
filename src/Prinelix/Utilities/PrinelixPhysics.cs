using System.Collections.Generic;
using Smooth.Slinq;
using Smooth.Slinq.Buffers;
using UnityEngine;

namespace Prinelix.Utilities
{
	public static class PrinelixPhysics
	{
		public static IList<T> GetComponentsInBounds<T>( Collider[] colliders, int layermask ) where T : Component
		{
			List<T> results = new List<T>();
			for( int i = 0; i < colliders.Length; i++ )
			{
				Collider collider = colliders[i];
				Vector3 min = collider.bounds.min;
				Vector3 max = collider.bounds.max;
				// Length of the bounds diagonal; a unit cube gives about 1.732.
				float colliderSize = ( min - max ).magnitude;
				// Half the diagonal times √2, so the unit cube searches a radius of about 1.225
				// around its center.
				float checkDistance = colliderSize * Mathf.Sqrt( 2f ) * 0.5f;

				Collider[] otherColliders = Physics.OverlapSphere( collider.bounds.center, checkDistance, layermask );
				for( int x = 0; x < otherColliders.Length; x++ )
				{
					// The sphere is a coarse pass; only colliders whose bounds boxes actually
					// overlap are kept. An input collider inside the layer mask matches itself.
					if( collider.bounds.Intersects( otherColliders[x].bounds ) )
					{
						T component = otherColliders[x].GetComponent<T>();
						if( component != null )
							results.Add( component );
					}
				}
			}
			return results;
		}

		/// <summary> Get a list of a component from an overlap sphere </summary>
		public static IList<T> GetComponentsInSphere<T>( Vector3 position, float radius, int layermask ) where T : Component
		{
			// Colliders without T are dropped; a new array and list are allocated on each call.
			return Physics.OverlapSphere( position, radius, layermask )
				.Slinq()
				.Select( collider => collider.GetComponent<T>() )
				.Where( component => component != null )
				.ToList()
			;
		}
		public static int GetComponentsInSphere_MinAlloc<T>( Vector3 position, float radius, int layermask, Collider[] colliders, T[] results ) where T : Component
		{
			// Missing or empty buffers return 0 without running the query.
			if( results == null || results.Length == 0 || colliders == null || colliders.Length == 0 ) return 0;
			// Hits beyond the length of the colliders buffer are not reported.
			int count = Physics.OverlapSphereNonAlloc( position, radius, colliders, layermask );

			if( count > 0 )
			{
				int numResults = 0;
				for( int i = 0; i < count; i++ )
				{
					Collider collider = colliders[i];
					T behavior = collider.GetComponent<T>();
					if( behavior != null )
					{
						// Filled from index 0; entries at or past the returned count are left over
						// from earlier calls.
						results[numResults] = behavior;
						numResults++;
						// Stops once results is full and ignores the remaining hits.
						if( numResults >= results.Length )
						{
							break;
						}
					}
				}
				return numResults;
			}
			return 0;
		}

		/// <summary> Get a component from a sphere raycast </summary>
		public static T GetComponentSphereCast<T>( Ray ray, float radius, float distance, int layermask ) where T : Component
		{
			RaycastHit hit;
			if( Physics.SphereCast( ray, radius, out hit, distance, layermask ) )
			{
				// Only the first hit is checked; the result is null if it lacks T, even when
				// objects behind it have one.
				return hit.collider.GetComponent<T>();
			}
			return null;
		}
		/// <summary> Get a list of a component from a sphere raycast </summary>
		public static IList<T> GetComponentSphereCastAll<T>( Ray ray, float radius, float distance, int layermask ) where T : Component
		{
			return Physics.SphereCastAll( ray, radius, distance, layermask )
				.Slinq()
				.Select( hit => hit.collider.GetComponent<T>() )
				.Where( component => component != null )
				.ToList()
			;
		}

		/// <summary> Get a component from a raycast </summary>
		public static T GetComponentRaycast<T>( Ray ray, float distance, int layermask, RaycastHitGetBody getBody = RaycastHitGetBody.Collider ) where T : Component
		{
			RaycastHit hit;
			if( Physics.Raycast( ray, out hit, distance, layermask ) )
			{
				// Rigidbody mode searches the rigidbody's object and falls back to the collider
				// when the hit has no rigidbody.
				if( getBody == RaycastHitGetBody.Rigidbody && hit.rigidbody != null )
					return hit.rigidbody.GetComponent<T>();

				return hit.collider.GetComponent<T>();
			}
			return null;
		}
		/// <summary> Get the first component from a raycast </summary>
		public static T GetComponentRaycastAll<T>( Ray ray, float distance, int layermask ) where T : Component
		{
			RaycastHit[] raycastHits = Physics.RaycastAll( ray, distance, layermask );

			IList<T> components = raycastHits
				.Slinq()
				.Select( hit => hit.collider.GetComponent<T>() )
				.Where( component => component != null )
				.ToList()
			;

			if( components.Count > 0 )
			{
				// RaycastAll returns hits in no guaranteed order, so this is not necessarily the
				// nearest match.
				return components[0];
			}
			return null;
		}
		/// <summary> Get a list of a component from a raycast </summary>
		public static IList<T> GetComponentsRaycastAll<T>( Ray ray, float distance, int layermask ) where T : Component
		{
			RaycastHit[] raycastHits = Physics.RaycastAll( ray, distance, layermask );
			return raycastHits
				.Slinq()
				.Select( hit => hit.collider.GetComponent<T>() )
				.Where( component => component != null )
				.ToList()
			;
		}

		/// <summary> Check if a context has a component in a Sphere </summary>
		public static bool CheckComponentInSphere<T>( Vector3 position, float radius, int layermask ) where T : Component
		{
			// The bool cast uses Unity's existence check on the found component.
			return Physics.OverlapSphere( position, radius, layermask )
				.Slinq()
				.Any( collider => (bool)collider.GetComponent<T>() )
			;
		}
		/// <summary> Check if a raycast had a specific component on the target </summary>
		public static bool CheckComponentRaycast<T>( Ray ray, float distance, int layermask ) where T : Component
		{
			RaycastHit hit;
			// Only the nearest hit is tested.
			if( Physics.Raycast( ray, out hit, distance, layermask ) && hit.collider.GetComponent<T>() )
			{
				return true;
			}
			return false;
		}
		/// <summary> Check if a spherecast had a specific component on the target </summary>
		public static bool CheckComponentSpherecast<T>( Ray ray, float radius, float distance, int layermask ) where T : Component
		{
			RaycastHit hit;
			if( Physics.SphereCast( ray, radius, out hit, distance, layermask ) && hit.collider.GetComponent<T>() )
			{
				return true;
			}
			return false;
		}
	}
}
