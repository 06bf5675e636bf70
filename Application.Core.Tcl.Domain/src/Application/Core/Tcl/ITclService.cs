/*
 * Contract that turns a smart-home configuration input model into MultiData: Convert yields a
 * sequence, while ConvertTestConfiguration yields a single MultiData for a test configuration.
 */
using System;
using System.Collections.Generic;
using Application.Core.Tcl.Domain.Actions;
using Application.Core.Tcl.Domain.Configuration;
using Application.Core.Tcl.Domain.Events;
using Application.Core.Tcl.Domain.MultiData;
using Application.Core.Tcl.Domain.Rules;
using Application.Core.Tcl.Domain.Scenes;

namespace Application.Core.Tcl
{
    public interface ITclService
    {
        IEnumerable<MultiData> Convert(WriteSmartHomeConfigurationInputModel inputModel);

        MultiData ConvertTestConfiguration(WriteSmartHomeConfigurationInputModel inputModel);
    }
}
