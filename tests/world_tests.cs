/*
 * Builds small worlds from bare GameObjects made by obj, adds one behaviour and steps frames to
 * check how things move: the follow camera and its anchors, the fixed-angle camera, the air-strike
 * plane, the waypoint car, the spinner and Noise. Only a few frames run per check, so positions
 * are compared with near's 0.01 tolerance. The nested soldier records Time.time when its
 * die_with_air_strike runs, which lets the air-strike test compare when each soldier was hit.
 */
using System.Text;
using UnityEngine;
using Xunit;

public class world_tests : game_test
{
    static GameObject obj(string name, Vector3 position, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = position;
        return obj;
    }

    class soldier : MonoBehaviour
    {
        /// <summary>
        /// −1 means the soldier was never hit.
        /// </summary>
        public float hit_at = -1;

        void die_with_air_strike() => hit_at = Time.time;
    }

    [Theory]
    [InlineData(Space.Self, -3, 2, 1)]
    [InlineData(Space.World, 1, 2, -3)]
    public void the_camera_follows_the_player_and_eases_between_anchors(Space space, float x, float y, float z)
    {
        // In Self space, the offset (0,2,−4) turns with the player's 90° yaw to (−4,2,0), and
        // adding (1,0,1) gives (−3,2,1). In World space it is added unturned: (1,2,−3). Either way
        // the camera faces the player.
        var player = obj("player", new Vector3(1, 0, 1), "Player");
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        var follow = obj("camera", Vector3.zero).AddComponent<CameraFollowRotate>();
        scenes.set(follow, "offsetPosition", new Vector3(0, 2, -4));
        scenes.set(follow, "offsetPositionSpace", space);
        follow.right_obj = obj("right", new Vector3(-10, 0, 0));
        follow.left_obj = obj("left", new Vector3(10, 0, 0));
        follow.cam_obj = obj("cam_obj", new Vector3(-10, 0, 0));
        Engine.Frame();
        near(new Vector3(x, y, z), follow.transform.position);
        near(player.transform.position, follow.transform.position + follow.transform.forward * Vector3.Distance(player.transform.position, follow.transform.position));

        // Each change_direction moves cam_obj only a small step: 0.04 on the first call and a tiny
        // further amount on the second.
        follow.change_direction(1);
        near(new Vector3(-9.96f, 0, 0), follow.cam_obj.transform.position);
        follow.change_direction(-1);
        near(new Vector3(-9.96008f, 0, 0), follow.cam_obj.transform.position);
    }

    [Fact]
    public void the_fixed_angle_camera_keeps_its_offset_turned_208_degrees()
    {
        var target = obj("target", new Vector3(2, 0, 3));
        var fixed_camera = obj("fixed_camera", new Vector3(0, 5, -10)).AddComponent<fixed_angle_camera>();
        fixed_camera.target = target;
        Engine.Frame();
        // The camera keeps the offset (6.4606,5,7.8906) from its target, so a 2-unit move in x
        // moves the camera 2 in x while it keeps facing the target.
        near(new Vector3(8.4606f, 5, 10.8906f), fixed_camera.transform.position);
        target.transform.position = new Vector3(4, 0, 3);
        Engine.Frame();
        near(new Vector3(10.4606f, 5, 10.8906f), fixed_camera.transform.position);
        near(target.transform.position, fixed_camera.transform.position + fixed_camera.transform.forward * Vector3.Distance(target.transform.position, fixed_camera.transform.position));
    }

    [Fact]
    public void the_air_strike_waits_flies_through_the_player_and_hits_each_soldier()
    {
        obj("player", new Vector3(0, 0, 10), "Player");
        var first = obj("soldier_1", Vector3.zero, "enemy_soldier").AddComponent<soldier>();
        var second = obj("soldier_2", Vector3.zero, "enemy_soldier").AddComponent<soldier>();
        var plane = obj("plane", new Vector3(30, 30, 30)).AddComponent<air_strike_movement>();
        // After 1.5 s the plane is at (0,0,−40), 50 behind the player on z, and no soldier has
        // been hit yet.
        frames(1.5f);
        near(new Vector3(0, 0, -40), plane.transform.position);
        Assert.Equal(-1, first.hit_at);
        frames(0.5f);
        Assert.InRange(plane.transform.position.z, 0, 160);
        // Both soldiers are hit within the next half second, between 0.09 and 0.13 s apart.
        Assert.InRange(second.hit_at - first.hit_at, 0.09f, 0.13f);
        frames(1.5f);
        // The plane ends at z 160, 150 past the player, and is destroyed by 8.1 s.
        near(new Vector3(0, 0, 160), plane.transform.position);
        frames(4.6f);
        Assert.True(plane == null);
    }

    [Fact]
    public void the_car_drives_its_waypoints_and_back()
    {
        var route = "ABC";
        var car = obj("car", Vector3.zero).AddComponent<moving_car_script>();
        car.position = new[] { obj("A", new Vector3(0, 0, 10)).transform, obj("B", new Vector3(10, 0, 10)).transform, obj("C", new Vector3(10, 0, 0)).transform };
        var visited = new StringBuilder();
        for (int frame = 0; frame < 400; frame++) {
            Engine.Frame();
            foreach (char stop in route) {
                // A stop is recorded when the car is within 0.01 of it and it is not the same stop
                // as the last one, so "ABCBAB" shows the car running the route and back.
                if (Vector3.Distance(car.transform.position, GameObject.Find(stop.ToString()).transform.position) < 0.01f
                        && (visited.Length == 0 || visited[visited.Length - 1] != stop)) {
                    visited.Append(stop);
                }
            }
        }
        Assert.StartsWith("ABCBAB", visited.ToString());
    }

    [Fact]
    public void the_spinner_turns_about_z_at_its_speed()
    {
        var spinner = obj("spinner", Vector3.zero).AddComponent<rotation>();
        spinner.speed = 90;
        // At speed 90, one second (50 frames) turns the spinner 90° about z.
        frames(1);
        near(new Vector3(0, 0, 90), spinner.transform.eulerAngles);
    }

    [Fact]
    public void noise_stays_in_range_and_changes_smoothly()
    {
        var noise = new Noise(1);
        Engine.Frame();
        float last = noise.Update(), total_change = 0;
        // Over 500 frames every value stays within [−1, 1] and each step is under 0.1. A total
        // change above 0.5 shows the noise does not stand still.
        for (int i = 0; i < 500; i++) {
            Engine.Frame();
            float value = noise.Update();
            Assert.InRange(value, -1, 1);
            Assert.True(System.Math.Abs(value - last) < 0.1f);
            total_change += System.Math.Abs(value - last);
            last = value;
        }
        Assert.True(total_change > 0.5f);
    }
}
