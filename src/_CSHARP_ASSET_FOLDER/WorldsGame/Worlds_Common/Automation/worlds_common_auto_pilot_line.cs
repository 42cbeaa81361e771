/*
 * Draws a dashed aim line from a cannon barrel toward a destination cannon and keeps it aimed
 * while a destination is set. draw_line sets the target and a dash count, and Update re-aims,
 * resizes and adds up to three dashes a frame through draw_segment. stop_aiming_line freezes the
 * line in place.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class worlds_common_auto_pilot_line : MonoBehaviour {
  private const float DISTANCE_BETWEEN_SEGMENTS = 48f;

  public GameObject m_dash_object;

  public Action m_drawn_callback = null;

  private Transform m_transform;
  private Transform m_destination_cannon = null;
  private int m_segments_to_draw;
  private List<Transform> m_line_segments = new List<Transform>();

  void Awake () {
    m_transform = transform;
  }

  void Update () {
    // update line if destination cannon updates its direction to player before player gets to the destination
    if (m_destination_cannon != null) {
      // The line is re-aimed only when its heading drifts 2 degrees or more from the target.
      // Atan2(dx, dy) measures clockwise from up and is negated when applied.
      float delta_y = m_destination_cannon.position.y - m_transform.parent.position.y;
      float delta_x = m_destination_cannon.position.x - m_transform.parent.position.x;
      float angle = Mathf.Atan2(delta_x, delta_y) * Mathf.Rad2Deg;
    
      float temp_angle = m_transform.eulerAngles.z;
      if (temp_angle > 180f) {
        temp_angle -= 360f;
      }
      
      if (Mathf.Abs(angle - temp_angle) >= 2f) {
        m_transform.eulerAngles = new Vector3(0, 0, -angle);
        float distance = Vector3.Distance(m_destination_cannon.position, m_transform.position);
       
        // One dash fits per 48 units, rounded down: 200 units gives 4 dashes. Extra dashes are
        // destroyed from the end down to the new count.
        int temp_num_segments = (int)(distance / DISTANCE_BETWEEN_SEGMENTS);

        if (temp_num_segments > m_segments_to_draw) {
          m_segments_to_draw = temp_num_segments;
        }else{
          if (m_line_segments.Count > temp_num_segments) {
            for (int t = m_line_segments.Count - 1; t > temp_num_segments - 1; --t) {
              if (t < m_line_segments.Count) {
                var line = m_line_segments[t].gameObject;
                m_line_segments.Remove(m_line_segments[t]);
                Destroy(line);
              }
            }
          }
          m_segments_to_draw = temp_num_segments;
        }
      }
      // At most three dashes are added per frame, so a long line grows in over several frames.
      draw_segment();
      draw_segment();
      draw_segment();
    }
  }
      
  private void draw_segment () {
    int i = m_line_segments.Count;
    if (i < m_segments_to_draw) {
      GameObject create_bullet = ((GameObject) Instantiate(m_dash_object, m_transform.position, m_transform.rotation));
      Transform segment = create_bullet.transform;

      if (i < 4) {
        // Dash i sits i × 48 units along the line's local up axis.
        segment.Translate(Vector3.up * DISTANCE_BETWEEN_SEGMENTS * i);
      } else {
        // gradually fade off
        segment.Translate(Vector3.up * DISTANCE_BETWEEN_SEGMENTS * i + new Vector3(0f, 0f, -20f));
      }

      segment.parent = m_transform;
      m_line_segments.Add(segment);
    }
  }

  public void draw_line (Transform destination_cannon) {
    m_destination_cannon = destination_cannon;
    float distance = Vector3.Distance(m_destination_cannon.position, m_transform.position);
    m_segments_to_draw = (int) (distance / DISTANCE_BETWEEN_SEGMENTS); 
    
    draw_segment();
  }

  /// <summary>
  /// Clearing the destination stops Update, which reads the parent, before the line is unparented.
  /// </summary>
  public void stop_aiming_line() {
    m_destination_cannon = null;
    m_transform.parent = null;
  }

  public void end_power_up () {
    Destroy(gameObject);
  }
}
