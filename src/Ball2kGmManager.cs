/*
 * When the container builds this object, it sets up a command shell. Both injected GM command
 * objects are added to a method-target registrar, and the registrar's Register is subscribed to
 * the shell's Registrar event. Only after that subscription is the shell initialized.
 */
using UnityEngine;using System.Collections;using sfs2x.client.requests;using strange.extensions.injector.api;using Mmo.Shell;
public class Ball2kGmManager
{
    [Inject]
    public Ball2kPlayerGmCommands PlayerGmCommands
    {
        get;
        set;
    }

    [Inject]
    public Ball2kMetadataGmCommands MetadataGmCommands
    {
        get;
        set;
    }

    /// <summary>
    /// Strange runs a PostConstruct method after property injection, so both command beans are
    /// already set when they are passed to the registrar.
    /// </summary>
    [PostConstruct]
    public void Initialize()
    {
        Shell _shell = new Shell();

        StandardMethodTargetRegistrar _standardMethodTargetRegistrar = new StandardMethodTargetRegistrar();
        _standardMethodTargetRegistrar.AddCommandBean(PlayerGmCommands);
        _standardMethodTargetRegistrar.AddCommandBean(MetadataGmCommands);
        _shell.Registrar += _standardMethodTargetRegistrar.Register;

        _shell.Initialize();
    }
}
