/*
 * Animates UI particles as children of this object, either from a pool prepared in advance or
 * created fresh for each burst. PrepareBurstEmitter fills the pool with inactive copies of
 * particlePrefab and must run before ActivatePreparedParticles, which reuses those copies, while
 * StarsBurstEmitter instantiates new ones on each call. Both routes go through SpawnParticle,
 * which turns a type number into motion settings and starts ParticleCoroutine. That coroutine
 * animates the particle frame by frame, then deactivates pooled particles and destroys the rest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleEmitterCustom : MonoBehaviour {

    public GameObject particlePrefab;
    /// <summary>
    /// Sibling position of this emitter, read once in Awake; each particle is moved to this same
    /// index among its own siblings when its animation starts.
    /// </summary>
    private int index;
    private float screenHeight;
    /// <summary>
    /// Pool filled by PrepareBurstEmitter; membership here decides, at the end of
    /// ParticleCoroutine, whether a particle is deactivated or destroyed.
    /// </summary>
    private List<GameObject> preparedParticles = new List<GameObject>();

    // Use this for initialization
    private void Awake(){
        index = transform.GetSiblingIndex();
    }

    /// <summary>
    /// Returns this so the call can be chained; calling it again adds more particles to the pool
    /// rather than replacing it.
    /// </summary>
    public ParticleEmitterCustom PrepareBurstEmitter(int particlePerBurst) {
		for (int i = 0; i < particlePerBurst; i++) {
            GameObject particle = Instantiate(particlePrefab, Vector2.zero, Quaternion.identity, transform);
            particle.SetActive(false);
            preparedParticles.Add(particle);
        }
        return this;
    }

    public void ActivatePreparedParticles(int type){
        int count = preparedParticles.Count;
        for (int i = 0; i < count; i++) {
            // Passes the pool index as i, which type 0 uses to choose its angle.
            SpawnParticle(type, true, preparedParticles[i], i);
        }
    }

    /// <summary>
    /// Creates new instances on every call. At the end of their life they are destroyed.
    /// </summary>
    public void StarsBurstEmitter(int type, int particlePerBurst) {
        for (int i = 0; i < particlePerBurst; i++) {
            SpawnParticle(type, false);
        }
    }

    private void SpawnParticle(int type, bool prepared = true, GameObject preparedParticle = null, int i = 0){
        // These defaults apply to any type other than 0 to 4: with scale 0 the particle is
        // invisible and with speed 0 it stays still for 0.8 seconds.
        float speed = 0f;
        float angle = 90f;
        float scale = 0f;
        Vector2 decalage = Vector2.zero;
        bool shrink = false;
        bool grow = false;
        bool gravity = false;
        // Type 4 sets no lifetime of its own, so it keeps this 0.8 seconds.
        float lifetime = 0.8f;
        bool slowdown = false;
        bool vanish = false;
        if (type == 0)
        {
            // Angles step by 18 degrees, so a pool of 20 spreads evenly round 360 degrees and a
            // 21st particle lands on the first one's angle; calls from StarsBurstEmitter pass i =
            // 0.
            angle = i * 18f;
            speed = 200f;
            scale = 70f;
            lifetime = 1f;
            gravity = true;
            grow = false;
            vanish = true;
        }
        else if (type == 1)
        {
            angle = Random.Range(0f, 360f);
            speed = Random.Range(120f, 200f);
            scale = Random.Range(40f, 120f);
            lifetime = 1f;
            gravity = true;
            grow = true;
            vanish = true;
        }
        else if (type == 2)
        {
            speed = Random.Range(300f, 600f);
            scale = Random.Range(20f, 60f);
            angle = Random.Range(0f, 360f);
            lifetime = 2f;
            gravity = true;
            shrink = true;
            slowdown = true;
        }
        else if(type == 3){
            speed = Random.Range(300f, 400f);
            scale = Random.Range(10f, 50f);
            lifetime = 1.5f;
            angle = Random.Range(0f, 360f);
            gravity = true;
            shrink = true;
            vanish = true;

        }
        else if (type == 4)
        {
            speed = Random.Range(300f, 800f);
            scale = Random.Range(20f, 60f);
            angle = Random.Range(0f, 360f);
            gravity = true;
            shrink = true;
        }

        if (!prepared) {
            GameObject particle = Instantiate(particlePrefab, Vector2.zero, Quaternion.identity, transform);
            StartCoroutine(ParticleCoroutine(particle,lifetime, speed, scale, angle, decalage, shrink, grow, gravity, slowdown, vanish));
        } else {
            preparedParticle.SetActive(true);
            StartCoroutine(ParticleCoroutine(preparedParticle,lifetime, speed, scale, angle, decalage, shrink, grow, gravity, slowdown, vanish));
        }



    }

    IEnumerator ParticleCoroutine(GameObject particle, float lifetime, float speed, float scale, float angle, Vector2 decalage, bool shrink, bool grow, bool gravity, bool slowdown, bool vanish)
    {
        // setup particle
        RectTransform rect = particle.GetComponent<RectTransform>();
        // The root sits at the emitter's centre, rotated by angle, so the child's movement along
        // its local x axis below carries it outward in that direction.
        rect.anchoredPosition = Vector2.zero;
        rect.localRotation = Quaternion.Euler(0, 0, angle);
        particle.transform.SetParent(particle.transform.parent);
        particle.transform.SetSiblingIndex(index);
        Vector2 pos = rect.anchoredPosition;

        // setup particlise
        RectTransform rectParticle = particle.GetComponentsInChildren<RectTransform>()[1];
        rectParticle.localScale = new Vector2(scale, scale);
        rectParticle.anchoredPosition = decalage;
        Vector2 posParticle = rectParticle.anchoredPosition;
        Color particleColor = particle.GetComponentInChildren<UnityEngine.UI.Image>().color;
        particleColor.a = 1;
        particle.GetComponentInChildren<UnityEngine.UI.Image>().color = particleColor;
        float t = 0;
        // These rates bring a shrinking scale to about zero, and alpha from 1 to about zero, just
        // as t reaches lifetime.
        float sizeSpeed = scale / lifetime;
        float vanishSpeed = particleColor.a / lifetime;

        while (t < lifetime)
        {
            // linear mouvement
            t += Time.deltaTime;
            posParticle += new Vector2(1, 0) * speed * Time.deltaTime;
            // slowdown
            if (slowdown){
                // Lerp eases speed toward zero instead of reducing it by a fixed amount: with
                // lifetime 2, speed loses about 2 * deltaTime of its current value each frame, so
                // it approaches zero but never reaches it.
                speed = Mathf.Lerp(speed, 0, 4f/lifetime * Time.deltaTime);
            }
            // apply movement
            rectParticle.anchoredPosition = posParticle;
            // scale management
            if (shrink)
            {
                scale -= sizeSpeed * Time.deltaTime;
                rectParticle.localScale = new Vector2(scale, scale);
            }
            if (grow)
            {
                // Growth adds twice the starting scale over the lifetime, so a type 1 particle
                // starting at scale 60 ends near 180.
                scale += 2f * sizeSpeed * Time.deltaTime;
                rectParticle.localScale = new Vector2(scale, scale);
            }
            //gravity
            if (gravity){
                // Gravity moves the rotated root straight down at 100 units per second in the
                // parent's space, independently of the child's outward movement.
                pos -= new Vector2(0, 1)*100*Time.deltaTime;
                rect.anchoredPosition = pos;
            }
            //vanish
            if (vanish)
            {
                particleColor.a -= vanishSpeed * Time.deltaTime;
                particle.GetComponentInChildren<UnityEngine.UI.Image>().color = particleColor;
            }

            // Yielding null resumes on the next frame, so each step is sized by that frame's
            // Time.deltaTime.
            yield return null;
        }

        // A prepared particle is deactivated rather than destroyed, so it can be activated again;
        // a burst one is destroyed.
        if (preparedParticles.Contains(particle)) {
            particle.SetActive(false);
        } else {
            Destroy(particle);
        }
    }
}
