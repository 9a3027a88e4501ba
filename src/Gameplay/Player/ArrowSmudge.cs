/*
 * Draws a short world-space trail behind a moving object, using the LineRenderer on the same
 * object. Every registerLinePointDuration seconds it appends the current position. Once
 * maxLinePoints are held, it shifts the others down and reuses the last slot, so with the defaults
 * of 0.05 and 10 the trail spans about the last half second. After StopShowingLine, each interval
 * removes the oldest point instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Player
{
	public class ArrowSmudge : MonoBehaviour
	{
		LineRenderer lineRenderer;
		List<Vector3> lineRendererPositions;
		float lastPointRegisteredTime;
		bool disposing;
		public float registerLinePointDuration = 0.05f;
		public int maxLinePoints = 10;

		void Awake()
		{
			lineRenderer = GetComponent<LineRenderer>();
			lineRenderer.useWorldSpace = true;
			lineRenderer.SetVertexCount(0);
			lineRendererPositions = new List<Vector3>();
			lastPointRegisteredTime = Time.time;
		}

		void FixedUpdate()
		{
			if (Time.time > lastPointRegisteredTime + registerLinePointDuration)
			{
				lastPointRegisteredTime = Time.time;
				if (!disposing)
				{
					if (lineRendererPositions.Count < maxLinePoints)
					{
						lineRendererPositions.Add(Vector3.zero);
						lineRenderer.SetVertexCount(lineRendererPositions.Count);
					}
					else
					{
						ShiftLineVertexes();
					}

					int positionIndex = lineRendererPositions.Count - 1;
					lineRendererPositions[positionIndex] = transform.position;
					lineRenderer.SetPosition(positionIndex, transform.position);
				}
				else if(lineRendererPositions.Count > 0)
				{
					lineRendererPositions.RemoveAt(0);
					JustUpdateVertexesPositions();
				}
			}
		}

		private void ShiftLineVertexes()
		{
			// Moves each point one index toward the front, dropping the oldest. The caller then
			// writes the newest point into the last slot.
			for (int i = 0; i < lineRendererPositions.Count - 1; i++)
			{
				lineRendererPositions[i] = lineRendererPositions[i + 1];
				lineRenderer.SetPosition(i, lineRendererPositions[i]);
			}
		}
		
		private void JustUpdateVertexesPositions()
		{
			for (int i = 0; i < lineRendererPositions.Count; i++)
			{
				lineRenderer.SetPosition(i, lineRendererPositions[i]);
			}
		}

		public void StopShowingLine()
		{
			disposing = true;
		}
	}
}
