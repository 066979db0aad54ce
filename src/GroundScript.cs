/*
 * A ground tile that moves itself 10 units along z when it wakes and picks a random look: one of
 * its animator controllers if it has any, otherwise one of its sprites. Update calls SetDepth
 * every frame.
 */
using UnityEngine;

    [System.Serializable]
    public class GroundScript : FieldObject
    {
        [System.Serializable]
        public enum Ground
        {
            Gaya, Acid, Rough, Generator
        }

        public Ground type;

        public Sprite[] avaliableSprites;

        public RuntimeAnimatorController[] avaliableAnimations;
    
        private bool spriteSet = false;
        

        public void Awake()
        {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 10);
            SetSprite();
        }

        public void Update()
        {
            SetDepth();
            if (!spriteSet)
                SetSprite();
        }

        public void SetSprite()
        {
            // Subtracting 0.01 from the float range keeps the floored index below Length. For
            // example, 3 entries gives Range(0, 2.99), which floors to 0, 1 or 2.
            if (avaliableAnimations.Length > 0)
            {
                (this.gameObject.GetComponent(typeof(Animator)) as Animator).runtimeAnimatorController = avaliableAnimations[(int)Mathf.Floor(Random.Range(0, avaliableAnimations.Length - 0.01f))];
                spriteSet = true;
            }
            else
            {
                (this.gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = (avaliableSprites[(int)Mathf.Floor(Random.Range(0, avaliableSprites.Length - 0.01f))]);
                spriteSet = true;
            }
        }
        


    }
