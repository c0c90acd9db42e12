using UnityEngine;

public class Particle : MonoBehaviour
{
    public ParticleSystem particle;
    public Renderer particleRenderer;
    public AudioSource audioSource;//звук эмитации партикла
    public bool isEmited = false;//если частица выбила монетку, например то будет долгое эмитироваться, 
                                 //пока уходит эта монетка(но тут уже дисэйбле, а если не эмитилась партикла 
                                 //то ставить в дисэйбле надо это сразу, свойство тут не нужно)
    public void Emit(int count)//эмитация партикла
    {
        if (count > 0)
        {
            if (GameData.save.soundOn)
                if (audioSource != null)
                    audioSource.Play();
            particle.Emit(count);
            isEmited = true;
        }
    }
}
