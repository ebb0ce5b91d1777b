/*
 * Plays footsteps on this object's AudioSource, picking a random clip from the grass list with a
 * random volume and pitch so that repeated steps sound different.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class PlayerSoundHandler : MonoBehaviour
{
    private enum FsMaterial
    {
        Grass,
        Stone,
        Gravel,
        Empty,
    }
    
    [Header("Footsteps")]
    [SerializeField] private List<AudioClip> _grassFS;
    [SerializeField] private List<AudioClip> _stoneFS;
    [SerializeField] private List<AudioClip> _gravelFS;
    
    
    private AudioSource _fsSource;
    
    
    void Start()
    {
        
        _fsSource = GetComponent<AudioSource>();
    }
    
    void Update()
    {
        
    }


    public void PlayFootstep()
    {
        // The int overload of Range excludes its upper bound, so the index stays inside the list;
        // an empty list makes this lookup throw.
        _fsSource.clip = _grassFS[Random.Range(0, _grassFS.Count)];
        _fsSource.volume = Random.Range(.2f, .5f);
        _fsSource.pitch = Random.Range(.8f, 1.2f);
        _fsSource.Play();
    }
}
