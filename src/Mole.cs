/*
 * Moves a mole one tile at a time toward a destination point chosen from the input axes named with
 * inputSuffix, and passes the direction to its Animator. Collisions record the vegetable being
 * touched, and the Action button takes one HP from it per press.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Mole : MonoBehaviour {
    public float speed = 0.3f;
    public RuntimeAnimatorController animatorController;
    
    // Mole tunneling
    private Vector2 dest = Vector2.zero;

    // Mouth action
    private VegetableModel2D touchingVeg;
    public string inputSuffix = String.Empty;
    private AudioSource chompAudio, eatAudio;
    
    void Start() {
        dest = transform.position;
        transform.GetComponent<Animator>().runtimeAnimatorController = animatorController;
        AudioSource[] sources = transform.GetComponents<AudioSource>();
        // Needs at least two AudioSource components: the first plays on every bite, the second
        // when a vegetable is finished.
        chompAudio = sources[0]; eatAudio = sources[1];
    }
    
    void FixedUpdate() {
        Vector2 p = Vector2.MoveTowards(transform.position, dest, speed);
        GetComponent<Rigidbody2D>().MovePosition(p);

        // Override previous direction
        if(Input.GetAxis("Vertical" + inputSuffix) > 0 && valid(Vector2.up))
            dest = (Vector2) transform.position + Vector2.up;
        // Later passing checks overwrite dest, so holding up and left with both tiles free ends
        // with a target one tile left.
        if(Input.GetAxis("Horizontal" + inputSuffix) > 0 && valid(Vector2.right))
            dest = (Vector2) transform.position + Vector2.right;
        
        if(Input.GetAxis("Vertical" + inputSuffix) < 0 && valid(-Vector2.up))
            dest = (Vector2) transform.position - Vector2.up;
        if(Input.GetAxis("Horizontal" + inputSuffix) < 0 && valid(-Vector2.right))
            dest = (Vector2) transform.position - Vector2.right;
        
        if(Input.GetButtonDown("Action" + inputSuffix) && touchingVeg)
            Eat(touchingVeg);
        
        Vector2 dir = dest - (Vector2) transform.position;
        GetComponent<Animator>().SetFloat("DirX", dir.x);
        GetComponent<Animator>().SetFloat("DirY", dir.y);
    }
    
    // Is the next tile in a cardinal direction free of blocks?
    bool valid(Vector2 dir){
        Vector2 pos = transform.position;
        // Casts from the neighbouring tile back to the mole; if the first collider hit is the
        // mole's own, nothing lies between.
        RaycastHit2D hit = Physics2D.Linecast(pos + dir, pos);
        return hit.collider == GetComponent<Collider2D>();
    }
    
    // Manage vegetable-eating
    void OnCollisionEnter2D(Collision2D col){
        if(col.gameObject.CompareTag("Vegetable")){
            touchingVeg = col.gameObject.GetComponent<VegetableModel2D>();
        }
        if(col.gameObject.CompareTag("Mole")){
            Flip();
        }
    }
    
    void OnCollisionExit2D(Collision2D col){
        if(col.gameObject.CompareTag("Vegetable"))
            touchingVeg = null;
    }
    void Flip(){
        // Only the animator direction is reversed; dest stays, so the next FixedUpdate restores
        // DirX and DirY.
        Vector2 dir = dest - (Vector2) transform.position;
        GetComponent<Animator>().SetFloat("DirX", -1 * dir.x);
        GetComponent<Animator>().SetFloat("DirY", -1 * dir.y);
    }
    
    void Eat(VegetableModel2D veg) {
        chompAudio.Play();
        // HP is decremented before the test, so a vegetable with HP 3 is eaten on the third bite.
        if(--veg.HP <= 0){
            veg.EatenBy(this.transform.name);
            eatAudio.Play();
        }
    }
}
