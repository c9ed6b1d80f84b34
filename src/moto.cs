/*
 * Drives one motorcycle, player- or computer-controlled, around a track built from the autodrome
 * waypoint list. restart_moto must run first: it finds the CharacterController, without which
 * Update does nothing, and it resets all per-race state. set_moto loads the visible model under
 * m_moto_bady and supplies the wheel and speed-up effect transforms that Update uses. Each frame,
 * Update steers toward m_target_pos, which update_target_pos moves along the waypoints with a
 * per-bike sideways offset. It then leans the body, turns the yaw, moves the controller and
 * adjusts speed for boosts, slopes and wall contact.
 */
using System;
using UnityEngine;
//摩托车
public class moto : MonoBehaviour {
    public float            m_rotate;
    public float            m_rotateSpeed;
    /// <summary>
    /// Caps both the lean angle m_moto_angle.z and the steering input; also the widest yaw
    /// difference from the path that is accepted unclamped.
    /// </summary>
    public float            m_max = 88;             //转弯角度
    /// <summary>
    /// Road distance on either side, measured by raycast, below which the lean is pushed away from
    /// that side.
    /// </summary>
    public float            m_min_collide_dis = 2;  //转弯碰撞距离
    public Vector3          m_moto_angle = new Vector3(0,0,0);
    public float            m_moto_rot;
    public float            m_speed;
	/// <summary>
	/// Rate at which the lean approaches the steering input, and how fast speed drops when above
	/// the cap.
	/// </summary>
	public float            m_controllability;	//操纵性
    public float            m_max_speed;
    CharacterController     m_controller;
    CollisionFlags          m_collisionFlags;
    public Transform        m_moto_bady;
    public Transform        m_front_wheel;
    public Transform        m_back_wheel;
	Transform               m_up_speed_effect;
    public bool             m_auto = true;
    float                   m_wheel_speed;
    public Vector3          m_target_pos;
    public Vector3          m_add_pos;
    /// <summary>
    /// Push-apart offset subtracted from each frame's move; it decays by 10 times deltaTime per
    /// frame.
    /// </summary>
    public Vector3          m_add_speed;
    public float            m_force = 20;
    public Vector3          m_old_pos;
    public GameObject       m_camera;
    /// <summary>
    /// Extra camera pull-back during a speed-up; it also widens the field of view by 10 degrees per
    /// unit.
    /// </summary>
    float                   m_add_cam_z;
    public float            m_add_speed_time;

    int                     m_road_layer;
    int                     m_moto_layer;
    /// <summary>
    /// Index of the waypoint most recently passed; the target is always the next one.
    /// </summary>
    public int              m_point_id;
    /// <summary>
    /// Laps completed, counted when m_point_id wraps back to 0.
    /// </summary>
    public int              m_count;
    public int              m_arrive;
    public int              m_dir;
    public int              m_item_id;
    public float            m_release_time;
    public int              m_player_id;

    public AudioSource      m_audio_moto_0;
    public AudioSource      m_audio_moto_1;
    public AudioSource      m_audio_moto_2;
    public AudioSource      m_audio_upspeed;
    public AudioSource      m_audio_release;

    void Start()
    {
    }
    /// <summary>
    /// Any trigger contact with another object on the "moto" layer stops this bike dead; it then
    /// re-accelerates in Update.
    /// </summary>
    void OnTriggerEnter(Collider other) 
    {
        if ( other.gameObject.layer!=m_moto_layer )
             return;
        m_speed = 0;
        Debug.Log("摩托碰撞");
    }
    /// <summary>
    /// Loads "unit/&lt;name&gt;", parents it under m_moto_bady with zero offset and rotation, and
    /// looks up its children "speedup", "s" and "w". m_moto_bady must already be set, and the
    /// prefab must contain those children or the later calls on them fail.
    /// </summary>
    public void set_moto( string name )
    {
        Debug.Log(name);
        GameObject obj  = Resources.Load("unit/" + name ) as GameObject;
        GameObject new_obj = Instantiate(obj) as GameObject;
        new_obj.transform.parent = m_moto_bady;
        new_obj.transform.localPosition = new Vector3(0,0,0);
        new_obj.transform.localEulerAngles = new Vector3(0,0,0);
		m_up_speed_effect = new_obj.transform.FindChild("speedup");
		m_up_speed_effect.gameObject.SetActive(false);
        m_front_wheel = new_obj.transform.FindChild("s");
        m_back_wheel = new_obj.transform.FindChild("w");
    }
    public void restart_moto()
    {
        m_controller = GetComponent<CharacterController>();
        m_moto_bady = transform.FindChild("moto_bady");
        // r is not used below.
        int r = UnityEngine.Random.Range(0,360);
        m_add_pos.x = 0;
        m_add_pos.z = 0;
        // Random lane offset as a fraction of the distance to the road edge; its sign picks the
        // side (see update_target_pos).
        m_add_pos.y = UnityEngine.Random.Range(-0.6f,0.6f);
        m_road_layer = LayerMask.NameToLayer("road");
        m_moto_layer = LayerMask.NameToLayer("moto");
        // The integer overload of Random.Range excludes the upper bound, so the first computer
        // item release waits 5 to 9 seconds.
        m_release_time = UnityEngine.Random.Range(5,10);

        m_wheel_speed = 0;
        m_add_speed_time = 0;
        m_moto_bady.localEulerAngles   = new Vector3(0,0,0);
        m_add_speed = new Vector3(0,0,0);
        m_item_id  = 0;
        m_point_id      = 0;
        m_count         = 0;
        m_arrive        = 0;
        m_add_cam_z     = 0;
        m_rotate         = 0;
        m_rotateSpeed = 0;
        m_moto_rot   = 0;
        m_speed         = 0;
        // Picks the first target before the first frame, so steering has a point to aim at.
        update_target_pos();
        m_moto_angle = transform.localEulerAngles;
		if ( m_up_speed_effect!=null ) m_up_speed_effect.gameObject.SetActive(false);
        m_old_pos = transform.position;
    }
    /// <summary>
    /// Any id at or past the end of m_points maps to waypoint 0, so asking for last+1 yields the
    /// first point and closes the loop.
    /// </summary>
    Vector3 get_point_pos( int id )
    {
        if ( autodrome.GetInstance().m_points.Count <= id )
        {
            id = 0;
        }
        return(((GameObject)autodrome.GetInstance().m_points[id]).transform.position);
    }
    /// <summary>
    /// Advances m_point_id once the next waypoint is closer than the current one; at most one step
    /// per call. It then aims at the waypoint after it, shifted sideways toward a road edge.
    /// Example: m_add_pos.y = 0.3 and a road hit 10 units to the right gives a target 3 units right
    /// of the waypoint.
    /// </summary>
    void update_target_pos()
    {
        if (autodrome.GetInstance() == false)
            return;
        Vector3 t1 = get_point_pos( m_point_id )     - transform.position;
        Vector3 t2 = get_point_pos( m_point_id + 1 ) - transform.position;
        if (t1.magnitude > t2.magnitude)
        {
            m_point_id++;
            if (autodrome.GetInstance().m_points.Count <= m_point_id)
            {
                m_point_id = 0;
                m_count++;
            }
        }
        m_target_pos = get_point_pos(m_point_id + 1);
        // PointToAngle gives radians counter-clockwise from +x. This converts that angle to a
        // Unity yaw in degrees measured clockwise from +z. Example: a target straight along +x
        // gives 0 rad, which becomes yaw 90.
        float path_angle = (float)PointToAngle ( transform.position, m_target_pos, 1 );
        path_angle = -path_angle/3.14f * 180f + 90f;
        if ( path_angle<0 ) path_angle = 360 + path_angle;
        // Positive offsets probe the path_angle+90 side, and zero or negative ones probe the
        // path_angle-90 side. The ray starts 2 units up and only counts if it hits the road layer;
        // otherwise the target stays on the waypoint.
        if ( m_add_pos.y>0 )
        {
            Vector3 pos = new Vector3(0,0,0);
            pos.x = Mathf.Sin(0.0174444444f * (path_angle + 90 ));
            pos.z = Mathf.Cos(0.0174444444f * (path_angle + 90 ));
            RaycastHit hit;
            if (Physics.Raycast (transform.position+new Vector3(0,2,0), pos, out hit )==true)
            {
                if ((hit.transform.gameObject.layer == m_road_layer))
                {
                    float l = hit.distance*m_add_pos.y;
                    pos.x *= l;
                    pos.z *= l;
                    m_target_pos += pos;
                    Debug.DrawLine(m_target_pos-pos,m_target_pos, new Color(1, 1, 1) );
                }
            }
        }
        else
        {
            Vector3 pos = new Vector3(0,0,0);
            pos.x = Mathf.Sin(0.0174444444f * (path_angle - 90 ));
            pos.z = Mathf.Cos(0.0174444444f * (path_angle - 90 ));
            RaycastHit hit;
            if (Physics.Raycast (transform.position+new Vector3(0,2,0), pos, out hit )==true)
            {
                if ((hit.transform.gameObject.layer == m_road_layer))
                {
                    float l = hit.distance * Mathf.Abs(m_add_pos.y);
                    pos.x *= l;
                    pos.z *= l;
                    m_target_pos += pos;
                    Debug.DrawLine(m_target_pos-pos,m_target_pos, new Color(1, 0, 0) );
                }
            }
        }
    }
        
    /// <summary>
    /// Only reacts when on the last waypoint or after at least one lap, and only for the player
    /// bike. m_arrive counts every qualifying call, but the sound and the m_last display with
    /// m_time 2 fire only on the first.
    /// </summary>
    public void arrive()
    {
        if (autodrome.GetInstance().m_points.Count - 1 == m_point_id || m_count>0)
        {
            if ( m_auto==false )
            {
                m_arrive++;
                if ( m_arrive==1 )
                {
                    sys.app.play_sound("sound/car3d_zuihouyiquan");
					autodrome.GetInstance().m_last.GetComponent<san>().m_time = 2;
					autodrome.GetInstance().m_last.gameObject.SetActive(true);
                }
                Debug.Log("第"+m_count+"圈");
            }
        }
    }
    /// <summary>
    /// Attaches the prefab named by sys.app.m_t_directer[id] to the first child of m_moto_bady. It
    /// copies that child's local rotation and crossfades to anim, holding its last frame.
    /// </summary>
    public void set_directer( int id, string anim )
    {
        GameObject obj  = Resources.Load("directer/" + ((s_directer)sys.app.m_t_directer[id]).m_name) as GameObject;
        GameObject new_obj = Instantiate(obj) as GameObject;
        new_obj.transform.parent = m_moto_bady.GetChild(0);
        new_obj.transform.localPosition = new Vector3(0,0,0);
        new_obj.transform.localEulerAngles = m_moto_bady.GetChild(0).localEulerAngles;
        new_obj.GetComponent<Animation>()[anim].wrapMode = WrapMode.ClampForever;
        new_obj.GetComponent<Animation>().CrossFade(anim);
    }

    /// <summary>
    /// Returns the angle of APoint around AOrigin in the x-z plane, in [0, 2π). The axis-aligned
    /// cases are handled first so the atan division never divides by zero. Quadrant fixes: points
    /// left of the origin add π, and points right and below add 2π. AEccentricity scales the slope
    /// and is 1 at every call here.
    /// </summary>
    double PointToAngle(Vector3 AOrigin, Vector3 APoint, float AEccentricity)
    { 
        if (APoint.x == AOrigin.x)
        {
            if (APoint.z > AOrigin.z)
                return Mathf.PI / 2;
            else 
                return 3 * Mathf.PI / 2;
        }
        if (APoint.z == AOrigin.z)
        {
            if (APoint.x > AOrigin.x)
                return 0; 
            else
                return Mathf.PI; 
        }
        float t = Mathf.Atan((AOrigin.z - APoint.z) / (AOrigin.x - APoint.x) * AEccentricity); 
        if ((APoint.x < AOrigin.x) && (APoint.z > AOrigin.z))
            return (t + (float)Math.PI); 
        if ((APoint.x < AOrigin.x) && (APoint.z < AOrigin.z))
            return (t + (float)Math.PI); 
        if ((APoint.x > AOrigin.x) && (APoint.z < AOrigin.z))
            return (t + 2 * (float)Math.PI); 
        else 
            return (t);
    } 
    /// <summary>
    /// Item 3 gives a 2-second speed-up, item 2 drops "use_boom" 0.8 below the bike, and item 1
    /// fires "missile" carrying the current waypoint index. The item is consumed in every case, and
    /// sounds play only for m_player_id 0.
    /// </summary>
    public void release_item(  )
    {
        if ( m_item_id==0 ) return;
        if ( m_item_id==3 )
        {
            m_add_speed_time = 2;
            if ( m_player_id==0 )
                m_audio_upspeed.Play();
        }else if ( m_item_id==2 )
        {
            if ( m_player_id==0 )
                m_audio_release.Play();
            GameObject obj  = Resources.Load("unit/" + "use_boom") as GameObject;
            GameObject new_obj = Instantiate(obj,transform.position-new Vector3(0,0.8f,0),transform.rotation) as GameObject;
            new_obj.GetComponent<boom_trigger>().m_player_id = m_player_id;
        }else if ( m_item_id==1 )
        {
            GameObject obj  = Resources.Load("unit/" + "missile") as GameObject;
            GameObject new_obj = Instantiate(obj,transform.position,transform.localRotation) as GameObject;
            new_obj.GetComponent<item_missile>().m_player_id = m_player_id;
            new_obj.GetComponent<item_missile>().m_point_id = m_point_id;
        }
        m_item_id = 0;
    }
    void Update( )
    {
        // While the pause, shop or coin panels are shown, the bike freezes completely, including
        // timers and audio triggers.
        if ( autodrome.GetInstance().pause_panel.gameObject.activeSelf==true )
             return;
        if ( autodrome.GetInstance().m_item_shop.gameObject.activeSelf==true )
             return;
        if ( autodrome.GetInstance().AddCoin_OBJ.gameObject.activeSelf==true)
             return;
        if ( m_controller == null )
             return;
        Vector3 towards = transform.position;
        //转换高度
        RaycastHit hit;
        // Snaps the bike 0.8 above the road surface straight below it; off-road hits leave the
        // height unchanged.
        if (Physics.Raycast(towards, new Vector3( 0, -1, 0 ), out hit) && hit.transform.gameObject.layer==m_road_layer)
        {
            towards.y = hit.point.y + 0.8f;
            transform.position = towards;
        }

        // During the start countdown only the camera is placed; there is no steering or movement.
        if (autodrome.GetInstance().m_start_time < 4 )
        {
            if ( m_camera != null )
            {
                if ( sys.app.m_shijiao==0 )
                    m_camera.transform.localPosition = new Vector3(0,1.6f,-4.06f - m_add_cam_z);
                else
                    m_camera.transform.localPosition = new Vector3(0,1,0.9f);
                m_camera.transform.localEulerAngles = new Vector3(9.79f,0,0);
            }
            return;
        }
        // Engine sounds are (re)started on every frame the bike is stopped.
        if ( m_speed==0 )
        {
            m_audio_moto_0.Play();
            m_audio_moto_1.Play();
        }
        //转换方向
        float path_angle = (float)PointToAngle ( transform.position, m_target_pos, 1 );
        path_angle = -path_angle/3.14f * 180f + 90f;
        if ( path_angle<0 ) path_angle = 360 + path_angle;
        Vector3 pos_left = new Vector3(0,0,0);
        Vector3 pos_right = new Vector3(0,0,0);
        pos_left.x = Mathf.Sin(0.0174444444f * (path_angle - 90 ));
        pos_left.z = Mathf.Cos(0.0174444444f * (path_angle - 90 ));
        pos_right.x = Mathf.Sin(0.0174444444f * (path_angle + 90 ));
        pos_right.z = Mathf.Cos(0.0174444444f * (path_angle + 90 ));
        //摩托车距路的两侧距离
        float dis_left = 100, dis_right = 100;
        if (Physics.Raycast (transform.position+new Vector3(0,2,0), pos_left, out hit )==true)
        {
            if ((hit.transform.gameObject.layer == m_road_layer))
            {
                dis_left = hit.distance;
            }
        }
        if (Physics.Raycast (transform.position+new Vector3(0,2,0), pos_right, out hit )==true)
        {
            if ((hit.transform.gameObject.layer == m_road_layer))
            {
                dis_right = hit.distance;
            }
        }
        // Heading error toward the target, measured before update_target_pos possibly moves the
        // target.
        float rot_hudu  = path_angle - transform.localEulerAngles.y;
        update_target_pos();
        //玩家摩托车
        if ( m_auto == false )
        {
            if ( sys.app.m_controller == 0 )
            {
                // Tilt steering: an accelerometer x of 0.5 gives -90.
                m_rotateSpeed = -Input.acceleration.x * 180;
            }
            else
            {
                // Button steering at 160 degrees per second; at 60 fps that is about 2.67 per
                // frame, reaching m_max 88 in about 33 frames. Input is only added while below
                // m_max, so it can end one step past it.
                float delta = Time.deltaTime * 160;
                if(m_dir==1) 
                {
                    if(Mathf.Abs(m_rotateSpeed) < m_max) 
                    {
                        m_rotateSpeed += delta;
                    }
                }
                else if(m_dir==2) 
                {
                    if(Mathf.Abs(m_rotateSpeed) < m_max) 
                    {
                        m_rotateSpeed -= delta;
                    }
                }
                else 
                {
                    // With no direction held, the input decays to 0 at the same rate and snaps to
                    // 0 once within one step.
                    if(Mathf.Abs(m_rotateSpeed) > delta) 
                    {
                        if(m_rotateSpeed > 0) m_rotateSpeed -= delta;
                        else m_rotateSpeed += delta;
                    }
                    else 
                    {
                        m_rotateSpeed = 0;
                    }
                }
            }
            if ( Application.platform == RuntimePlatform.WindowsEditor )
            {
                // In the Windows editor, mouse x overrides all other steering: x = 400 gives 0 and
                // x = 100 gives 90.
                m_rotateSpeed = ( (400.0f-Input.mousePosition.x) *0.3f );
            }
            if ( Input.GetKeyUp(KeyCode.A) )
            {
                release_item();
            }
        }
        else if ( m_item_id > 0 )//电脑摩托车
        {
            // Computer bikes fire a held item when the countdown runs out, then re-arm with 5 to 9
            // seconds.
            if ( m_release_time<0 )
            {
                release_item();
                m_release_time = UnityEngine.Random.Range(5,10);
            }
            m_release_time -= (Time.deltaTime);
        }
        if ( m_auto == true )
        {
            // Wraps the error into about ±180 so the AI turns the short way. The lean target is -6
            // times the error, so a target 10 degrees right gives -60.
            if(rot_hudu < -(180)) 
            {
                rot_hudu = path_angle + 360 - transform.localEulerAngles.y;
            }
            if(rot_hudu > 180) 
            {
                rot_hudu = path_angle - (transform.localEulerAngles.y + 360);
            }
            m_rotateSpeed = -rot_hudu * 6;
        }
        //加个路面碰撞回转
        if ( dis_left<m_min_collide_dis || dis_right<m_min_collide_dis )
        {
            // Pushes the lean away from the nearer wall. Example: left 1, right 9 adds -0.8 per
            // frame, and a negative lean increases yaw, turning away from the left side.
            m_moto_angle.z += (dis_left - dis_right)*0.1f;
        }
        //倾斜转向
        if ( m_moto_angle.z != m_rotateSpeed )
        {
            // The lean eases toward the input by a deltaTime*m_controllability fraction per frame;
            // the body shows half of it as roll.
            m_moto_angle.z += ( m_rotateSpeed - m_moto_angle.z ) * Time.deltaTime * m_controllability;
        }
        if ( m_moto_angle.z > m_max    ) m_moto_angle.z = m_max;
        if ( m_moto_angle.z < -m_max   ) m_moto_angle.z = -m_max;
        m_moto_bady.localEulerAngles = new Vector3(0,0,m_moto_angle.z*0.5f);
        //自动回转
        float delta_angle = transform.localEulerAngles.y - m_moto_angle.z * Time.deltaTime;
        float path_rot_h  = path_angle - delta_angle;
        if(path_rot_h < -(180)) 
        {
            path_rot_h = path_angle + 360 - delta_angle;
        }
        if(path_rot_h >    180) 
        {
            path_rot_h = path_angle - (delta_angle + 360);
        }
        if ( Mathf.Abs(path_rot_h) < m_max )
        {
            m_moto_angle.y = delta_angle;
        }else
        {
            if ( path_rot_h >  80 ) m_moto_angle.y = path_angle - 80;
            if ( path_rot_h < -80 ) m_moto_angle.y = path_angle + 80;
        }
        transform.localEulerAngles = new Vector3(0,m_moto_angle.y,0);
        if ( m_camera != null )
        {
            if ( sys.app.m_shijiao==0 )
                m_camera.transform.localPosition = new Vector3(0,1.6f,-4.06f - m_add_cam_z);
            else
                m_camera.transform.localPosition = new Vector3(0,1,0.9f);
            // The camera rolls with a fifth of the lean; m_shijiao 0 selects the rear view, and
            // any other value selects the view near the bike.
            m_camera.transform.localEulerAngles = new Vector3(9.79f,0,-m_moto_angle.z*0.2f);
            m_camera.GetComponent<Camera>().fieldOfView = 60+m_add_cam_z*10;
            
        }
        //向前移动
        Vector3 move = new Vector3(0,0,0);
        // m_speed is in units per second along the current yaw.
        move.x = (float)Math.Sin( transform.localEulerAngles.y/180*3.1415f ) * (m_speed);
        move.z = (float)Math.Cos( transform.localEulerAngles.y/180*3.1415f ) * (m_speed);
        move = move * Time.deltaTime;
        m_add_speed -= m_add_speed * Time.deltaTime*10;
        move -= m_add_speed ;

        for ( int i=0;i<autodrome.GetInstance().m_motos.Count;i++ )
        {
            GameObject obj = autodrome.GetInstance().m_motos[i] as GameObject;
            if ( obj.GetComponent<moto>().m_player_id != m_player_id )
            {
                // Checks other bikes against this frame's next position. Any within 1 unit set a
                // horizontal push of 0.1 away from them, which is applied from the next frame.
                // Bikes sharing m_player_id, this one included, are skipped.
                Vector3 t = obj.transform.position - (transform.position + move);
                if ( t.magnitude < 1 )
                {
                    m_add_speed = t;
                    m_add_speed.y = 0;
                    m_add_speed.Normalize();
                    m_add_speed *= 0.1f;
                }
            }
        }
        m_collisionFlags = m_controller.Move(move);
        float speed = m_max_speed;
        //摩托车加速
		if ( m_add_speed_time>0 )
		{
            // A speed-up raises the cap by 1.6 times. The camera pulls back at 5 per second while
            // below the remaining boost time, then eases back at 1 per second.
            speed *= 1.6f;
	        m_add_speed_time -= Time.deltaTime;
	        if ( m_add_speed_time>0 )
		       	m_up_speed_effect.gameObject.SetActive(true);
	        else
			    m_up_speed_effect.gameObject.SetActive(false);
            if ( m_add_cam_z<m_add_speed_time )
            {
                m_add_cam_z+=(Time.deltaTime*5);
            }
        }else
        {
            if ( m_add_cam_z>0 ) m_add_cam_z-=(Time.deltaTime);
        }
        Vector3 dirupdown = new Vector3(0,0,0);
        dirupdown.x = Mathf.Sin(0.0174444444f * (transform.localEulerAngles.y ));
        dirupdown.z = Mathf.Cos(0.0174444444f * (transform.localEulerAngles.y ));
        // The probe's y is the height change since last frame, so the ray tilts up when climbing.
        dirupdown.y = transform.position.y - m_old_pos.y;
        m_old_pos = transform.position;
        float hit_distance = 100;
        //赛道有上下起伏坡度距离赛道的距离转速降低
        if (Physics.Raycast (transform.position+new Vector3(0,2,0), dirupdown, out hit )==true)
        {
            if ((hit.transform.gameObject.layer == m_road_layer))
            {
                hit_distance = hit.distance;
                if ( hit_distance<30 )
                {
                    Debug.DrawLine(transform.position+new Vector3(0,2,0),hit.point, new Color(1, 0, 0) );
                }else
                    Debug.DrawLine(transform.position+new Vector3(0,2,0),hit.point, new Color(1, 1, 0) );
            }
        }
        if ( hit_distance<30 )
        {
            // A rising road within 30 units ahead lowers the cap proportionally; a hit at 15
            // halves it.
            speed *= hit_distance/30;
        }
        //加减速
        if ((m_collisionFlags & CollisionFlags.CollidedSides) != 0)
        {
            // Scraping a wall bleeds 1 unit per second, but never below 2.
            if(m_speed>2) 
            {
                m_speed -= Time.deltaTime ; 
            }
        }else
        {
            // Otherwise the bike accelerates by m_force per second up to the cap and slows by
            // m_controllability*10 per second above it.
            if(m_speed < speed) 
            {
                m_speed += Time.deltaTime * m_force;
            }else
            {
                m_speed -= (Time.deltaTime * m_controllability * 10);
            }
        }
        // Wheel spin angle accumulates raw speed each frame and is applied to both wheels.
        m_wheel_speed += m_speed;
        m_front_wheel.localEulerAngles = new Vector3(m_wheel_speed,0,0);
        m_back_wheel.localEulerAngles  = new Vector3(m_wheel_speed,0,0);
    }
}
