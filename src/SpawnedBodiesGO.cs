/*
 * Moves the object along x at speed units per second each frame. It is destroyed once it passes 12
 * on the side it moves toward.
 */
using UnityEngine;
using DG.Tweening;

public class SpawnedBodiesGO : MonoBehaviour
{
    public float speed;
    public bool moveLeft;
    public bool moveRight;

    // Update is called once per frame
    void Update()
    {
        // moveLeft moves the object toward +x and moveRight toward −x. Each flag's cutoff below
        // matches its own direction.
        if(moveLeft)
            transform.Translate(Vector3.right * speed * Time.deltaTime);

        if (moveRight)
            transform.Translate(Vector3.left * speed * Time.deltaTime);   

        if(moveLeft && transform.position.x >= 12f)
            Destroy(gameObject);

        if(moveRight && transform.position.x <= -12f)
            Destroy(gameObject);
    }
}
