/*
 * Produces smooth noise values by moving a random Perlin seed diagonally at speed units per
 * second.
 */
using UnityEngine;

internal class Noise
{
    private Vector2 seed;

    private float speed;


    public Noise(float speed)
    {
        this.seed = new Vector2(Random.value, Random.value);
        this.speed = speed;
    }


    public float Update()
    {
        this.seed += Vector2.one * this.speed * Time.deltaTime;
        // Maps the roughly 0..1 Perlin value to roughly -1..1; for example, 0.75 becomes 0.5.
        return Mathf.PerlinNoise(this.seed.x, this.seed.y) * 2.0f - 1.0f;
    }

}
