/*
 * Holds an OBRORIO_OX reference; its Start and Update bodies are empty.
 */
using OBRORIO;
using OBRORIO.OX;
using OBRORIO.UI;
using UnityEngine;

public class OBRORIO_OXAtor
{
    public OBRORIO_OX OX;

    void Start()
    {

    }

    void Update()
    {

    }
}
