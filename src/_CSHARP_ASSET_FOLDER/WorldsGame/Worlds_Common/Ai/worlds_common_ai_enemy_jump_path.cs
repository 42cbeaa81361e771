/*
 * Models an enemy jump as a start, apex and end point. For each cannon added, it works out how
 * long the enemy must wait before or after jumping so that the cannon's shot meets it where the
 * cannon's aim ray crosses the path. add_cannon reads the cannon's pivot and aim ray, and
 * calculate_intersect finds the crossing on either half of the jump. init_intersect then compares
 * the enemy's arrival times at that point with the shot's flight time and stores the result in
 * intersects. set_enemy_collider_error should run before add_cannon, because stored results keep
 * the offsets in force when they were computed.
 */
using UnityEngine;
using System.Collections.Generic;

public class worlds_common_ai_enemy_jump_path {
  // Private Variables
  private worlds_common_cannon cannon_script;
  /// <summary>
  /// Half extents of the enemy's box; while zero, init_intersect uses a fixed 88 offset instead of
  /// 38 plus the half size.
  /// </summary>
  private Vector2 m_enemy_collider_size = new Vector2(0, 0);
  
  // Public Variables
  [HideInInspector()]
  public Vector3[] nodes = new Vector3[]{Vector3.zero, Vector3.zero, Vector3.zero};
  [HideInInspector()]
  public Dictionary<GameObject, intersection_point> intersects = new Dictionary<GameObject, intersection_point>();
  public Vector3 center {
    get {
      return m_center;
    }
    set {
      m_center = value;
    }
  }

  private const float Z_DEPTH = -20f;
  private Vector3 m_center = Vector3.zero;


  public worlds_common_ai_enemy_jump_path () {

  }

  public worlds_common_ai_enemy_jump_path (GoDummyPath path) {
    // Copies the dummy path's nodes and flattens every one onto the fixed Z_DEPTH plane.
    nodes = path.nodes.ToArray();

    for (int i = 0; i != nodes.Length; ++i) {
      nodes[i].z = Z_DEPTH;
    }

    m_center = path.center;
  }

  // Public Functions
  public bool set_enemy_collider_error (BoxCollider box) {
    if (box == null) {
      return false;
    }

    // Stores half width and half height, so a box of size 40 by 60 gives 20 by 30.
    m_enemy_collider_size = new Vector2(box.size.x/2f, box.size.y/2f);
    return true;
  }


  /// <summary>
  /// Gives both waits as non-negative times: diff[0] from the begin difference, diff[1] from the
  /// end difference; diff stays zeroed when the cannon is unknown.
  /// </summary>
  public bool get_intersection_point_time_diff (GameObject cannon, out float[] diff) {
    diff = new float[2];
    if (intersects.ContainsKey(cannon)) {
      // found
      intersection_point p = intersects[cannon];
      diff[0] = p.wait_at(true);
      diff[1] = p.wait_at(false);
      return true;
    }
    return false;
  }

  /// <summary>
  /// Keeps the end nodes but pulls the apex halfway toward the chord midpoint: nodes (0,0),
  /// (10,20), (20,0) give chord midpoint (10,0) and apex (10,10).
  /// </summary>
  private bool jump_points (out Vector3[] three_points) {
    three_points = new Vector3[3];
    if (nodes.Length < 3) {
      debug_velvevio.log(" ERROR! Jump paths require 3 points", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
      return false;
    }

    three_points[0] = nodes[0];
    three_points[2] = nodes[2];
    Vector3 temp_avg = (nodes[0] + nodes[2])/2f;
    Vector3 apex = (temp_avg + nodes[1])/2f;
    three_points[1] = apex;
    return true;
  }

  /// <summary>
  /// Length of the two straight legs through the softened apex; with the example above, each leg is
  /// about 14.14, so about 28.28 in total.
  /// </summary>
  private bool total_jump_distance (out float result) {
    result = float.NaN;
    Vector3[] three_points;

    if (jump_points(out three_points)) {
      float accum_dist = Vector3.Distance(three_points[0], three_points[1]);
      accum_dist += Vector3.Distance(three_points[1], three_points[2]);
      result = accum_dist;
      return true;
    }
    return false;
  }

  /// <summary>
  /// Dividing by one makes the speed equal to the path length, so a full jump always lasts one time
  /// unit.
  /// </summary>
  public bool calculate_jump_velocity (out float result) {
    result = float.NaN;
    float dist = 0f;
    if (total_jump_distance(out dist)) {
      result = dist/1f;
      return true;
    }
    return false;
  }

  private bool init_intersect (Vector2 point, Vector2 origin, Vector3[] three_points, bool is_on_begin_segment, float speed, out intersection_point result) {
    result = new intersection_point();
    result.point = point;
    result.m_is_on_begin_segment = is_on_begin_segment;

    Vector3 dir = (point -origin).normalized;
    float diff_point_to_apex = Vector3.Distance(point, three_points[1]);
    float upper_time_left;
    float lower_time_left;

    // Either way, upper_time_left ends up as the path length from the start to the point and
    // lower_time_left as the path length from the point to the end.
    if (is_on_begin_segment) {
      upper_time_left = Vector3.Distance(three_points[0], point);
      lower_time_left = Vector3.Distance(three_points[1], three_points[2]) + diff_point_to_apex;
    }
    else {
      lower_time_left = Vector3.Distance(three_points[2], point);
      upper_time_left = Vector3.Distance(three_points[0], three_points[1]) + diff_point_to_apex;
    }

    // Despite its name, velocity holds the time from jump start to the point; with speed equal to
    // path length, both times are fractions of the one-unit jump.
    float velocity = upper_time_left/speed;
    float descending_time_left = lower_time_left/speed;

    // Compute max velocity
    float point_norm = Vector3.Distance(point, origin) - 125f;
    float vel = game_manager.current_level_manager.player_script.launch_velocity;
    // dir is already normalized, so ratio is just its y component; actual_comp is the player's
    // launch speed times that component, with the sign of dir.y removed.
    float ratio = dir.normalized.y/dir.normalized.magnitude;
    float actual_comp = vel*ratio;
    if (dir.y < 0) {
      actual_comp *= -1f;
    }

    // Scaled distance with the enemy offset subtracted, and the whole value negated when the
    // crossing lies below the pivot.
    float first_term = point_norm*ratio;
    if (m_enemy_collider_size == Vector2.zero) {
      first_term -= 88f;
    }
    else {
      first_term -= (38f + m_enemy_collider_size.y);
    }

    if (point.y < origin.y) {
      first_term *= -1f;
    }
    
    float temp_time;
    float gravity = Physics.gravity.y;
    
    float[] sln;
    // Solves for the shot's flight time, with gravity/2, the vertical speed and the negated
    // distance as coefficients, keeping the larger root; each difference is enemy arrival time
    // minus flight time.
    if (common_script_math_2d.solution_of_curve(gravity/2f, actual_comp, -1f*first_term, out sln)) {
      temp_time = Mathf.Max(sln[0], sln[1]);
      float diff_time_begin = velocity - temp_time;
      float diff_time_end = descending_time_left - temp_time;
      result.init_diff(diff_time_begin, diff_time_end);
      return true;
    }
    else {
      // try horizontal method. 
      float ratio_hori = dir.normalized.x/dir.normalized.magnitude;
      float first_term_hori = point_norm*ratio_hori;
      if (m_enemy_collider_size == Vector2.zero) {
        first_term_hori -= 88f;
      }
      else {
        first_term_hori -= (38f + m_enemy_collider_size.x);
      }
      float actual_x = vel*ratio_hori;
      if (actual_x == 0) {
        // cannot be done.
        return false;
      }
      temp_time = first_term_hori/actual_x;
      float diff_time_begin = velocity - temp_time;
      float diff_time_end = descending_time_left - temp_time;
      result.init_diff(diff_time_begin, diff_time_end);
      return true;
    }
  } 

  /// <summary>
  /// Tries the rising leg first, so a ray that crosses both legs is recorded on the rising one;
  /// returns false if the path is too short or the ray misses both legs.
  /// </summary>
  private bool calculate_intersect (Vector3 ray_vec, Vector3 origin, out intersection_point result) {
    Vector2 intersect_point = new Vector2();
    result = new intersection_point();
    
    Vector3[] three_points;
    if (jump_points(out three_points)) {
      float velocity_for_this_jump = 0f;
      calculate_jump_velocity(out velocity_for_this_jump);

      if (common_script_math_2d.intersect_with_segment(ray_vec, origin, three_points[0], three_points[1], out intersect_point)) {
        return init_intersect(intersect_point, origin, three_points, true, velocity_for_this_jump, out result);
      }
      else if (common_script_math_2d.intersect_with_segment(ray_vec, origin, three_points[1], three_points[2], out intersect_point)) {
        return init_intersect(intersect_point, origin, three_points, false, velocity_for_this_jump, out result);
      }
      return false;
    }
    return false;
  }

  public bool add_cannon (GameObject in_cannon) {
    if (!in_cannon.CompareTag("cannon")) {
      return false;
    }

    // cannon_script keeps the last added cannon's component; the intersection is computed before
    // the duplicate check.
    cannon_script = in_cannon.GetComponent<worlds_common_cannon>();
    Vector3 origin = cannon_script.pivot_transform.position;
    Vector3 ray_vec = cannon_script.m_enemy_ai_focus_aiming;

    intersection_point result;
    if (calculate_intersect(ray_vec, origin, out result)) {
      if (intersects.ContainsKey(in_cannon)) {
        // already in there.
        return false;
      }      
      intersects.Add(in_cannon, result);
      return true;
    }
    return false;
  }

  /// <summary>
  /// Per-cannon result: the crossing point, which half of the jump it lies on, and the two signed
  /// time differences.
  /// </summary>
  public class intersection_point {
    private float m_diff_begin = new float();
    private float m_diff_end = new float();
    public Vector3 point = new Vector3();
    public bool m_is_on_begin_segment = true;

    public intersection_point () {}
    
    public void init_diff (float begin, float end) {
      m_diff_begin = begin;
      m_diff_end = end;
    }

    public float wait_at (bool is_begin) {
      float result;
      if (is_begin) {
        result = m_diff_begin;
      }
      else {
        result = m_diff_end;
      }
      // A negative difference is returned as its magnitude, so callers cannot tell an early
      // arrival from a late one.
      if (result < 0f) {
        // lending edge
        return -result;
      }
      return result; 
    }
  }
}
